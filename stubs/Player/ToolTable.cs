// Stand-in for the Unity player: the scenes of the item store, the small scene scripts, the layout fitters and the
// table tools (scenes the code never names, each named after its folder) and the prefabs they load.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class ToolTable
    {
        public static readonly Dictionary<string, SceneObject[]> Scenes = new Dictionary<string, SceneObject[]>();

        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>();
    }
}
