// Stand-in for the Unity player: the Shop and Treasure tabs' part of the "Mainmenu" scene and the prefabs they load.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class ShopTable
    {
        public static readonly SceneObject[] Objects = { };

        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>();

        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>();
    }
}
