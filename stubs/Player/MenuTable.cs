// Stand-in for the Unity player: the main menu's part of the "Mainmenu" scene (the top bar, the panel, the Heroes
// tab's decks, the popups) and the prefabs it loads.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class MenuTable
    {
        public static readonly SceneObject[] Objects =
        {
            new SceneObject("Database", "DB", "UserInfo", "AWSDynamoDB", "yGametime"),
            new SceneObject("UI Root", "UIRoot", "yUIRootModify"),
            new SceneObject("Camera", "Camera", "AudioSource") { Parent = "UI Root" },
            new SceneObject("MenuPanel", "UIPanel", "yPanelCtrl") { Parent = "UI Root" },
            // The five pages of the sliding panel, one screen width apart; each tab's menus hang under its page.
            new SceneObject("Shop") { Parent = "MenuPanel" },
            new SceneObject("Heroes") { Parent = "MenuPanel", Position = new Vector3(1280f, 0f, 0f) },
            new SceneObject("Battle") { Parent = "MenuPanel", Position = new Vector3(2560f, 0f, 0f) },
            new SceneObject("Dungeon") { Parent = "MenuPanel", Position = new Vector3(3840f, 0f, 0f) },
            new SceneObject("Treasure") { Parent = "MenuPanel", Position = new Vector3(5120f, 0f, 0f) },
        };

        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>();

        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>();
    }
}
