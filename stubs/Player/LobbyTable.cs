// Stand-in for the Unity player: the Battle and Dungeon tabs' part of the "Mainmenu" scene (the PvP and endless
// lobbies, the dungeon menus) and the prefabs they load.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class LobbyTable
    {
        public static readonly SceneObject[] Objects = { };

        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>();

        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>();
    }
}
