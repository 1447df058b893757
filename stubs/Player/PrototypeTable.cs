// Stand-in for the Unity player: the scenes that the code never names (the prototypes' and tools' scenes, each
// named after its folder), the prefabs they load and their models' clips.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class PrototypeTable
    {
        public static readonly Dictionary<string, SceneObject[]> Scenes = new Dictionary<string, SceneObject[]>();

        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>();

        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>();

        public static readonly Dictionary<string, Clip> Clips = new Dictionary<string, Clip>();
    }
}
