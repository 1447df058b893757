// Stand-in for the Unity player: the unit prefabs (Unit/<name>), the projectiles and effects they load, and the
// models' clips (their states' lengths, behaviours and events).
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class UnitTable
    {
        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>();

        public static readonly Dictionary<string, Clip> Clips = new Dictionary<string, Clip>();
    }
}
