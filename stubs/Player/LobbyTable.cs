// Stand-in for the Unity player: the Battle and Dungeon tabs' part of the "Mainmenu" scene (the PvP and endless
// lobbies, the dungeon menus) and the prefabs they load.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class LobbyTable
    {
        public static readonly SceneObject[] Objects =
        {
            // Battle tab: the PvP lobby and its popups, the endless lobby with its wave preview.
            new SceneObject("MenuBattle", "MenuBattle") { Parent = "Battle" },
            new SceneObject("LabelTestGG", "UILabel") { Parent = "MenuBattle" },
            new SceneObject("LabelPostGG", "UILabel") { Parent = "MenuBattle", Values = { ["text"] = "100" } },
            new SceneObject("PopupPvpBattle", "PopupPvpBattle") { Parent = "Battle", Active = false, Values = {
                ["LabelRankList"] = "LabelRank1,LabelRank2,LabelRank3", ["LabelRankScoreList"] = "LabelRank1Score,LabelRank2Score,LabelRank3Score" } },
            new SceneObject("LabelRank1", "UILabel") { Parent = "PopupPvpBattle" },
            new SceneObject("LabelRank2", "UILabel") { Parent = "PopupPvpBattle" },
            new SceneObject("LabelRank3", "UILabel") { Parent = "PopupPvpBattle" },
            new SceneObject("LabelRank1Score", "UILabel") { Parent = "PopupPvpBattle" },
            new SceneObject("LabelRank2Score", "UILabel") { Parent = "PopupPvpBattle" },
            new SceneObject("LabelRank3Score", "UILabel") { Parent = "PopupPvpBattle" },
            new SceneObject("PopupPvpRanking", "PopupPvpRanking") { Parent = "PopupPvpBattle", Active = false,
                Values = { ["GridPvpRanker"] = "PvpRankerGrid", ["TopRankerToDragObj"] = "PvpRankerPanel" } },
            new SceneObject("PvpRankerPanel", "UIPanel", "UIScrollView") { Parent = "PopupPvpRanking", Values = { ["movement"] = "Vertical" } },
            new SceneObject("PvpRankerDrag", "BoxCollider", "UIDragScrollView") { Parent = "PopupPvpRanking", Layer = "UI", Values = { ["size"] = "600 816 1", ["scrollView"] = "PvpRankerPanel" } },
            new SceneObject("PvpRankerGrid", "UIGrid") { Parent = "PvpRankerPanel", Values = { ["cellHeight"] = "68" } },
            new SceneObject("PopupPvpLegendRanking", "PopupPvpLegendRanking") { Parent = "PopupPvpBattle", Active = false,
                Values = { ["GridPvpRanker"] = "PvpLegendRankerGrid", ["TopRankerToDragObj"] = "PvpLegendRankerPanel" } },
            new SceneObject("PvpLegendRankerPanel", "UIPanel", "UIScrollView") { Parent = "PopupPvpLegendRanking", Values = { ["movement"] = "Vertical" } },
            new SceneObject("PvpLegendRankerDrag", "BoxCollider", "UIDragScrollView") { Parent = "PopupPvpLegendRanking", Layer = "UI",
                Values = { ["size"] = "600 816 1", ["scrollView"] = "PvpLegendRankerPanel" } },
            new SceneObject("PvpLegendRankerGrid", "UIGrid") { Parent = "PvpLegendRankerPanel", Values = { ["cellHeight"] = "68" } },
            new SceneObject("PopupPvpReward", "PopupPvpReward") { Parent = "PopupPvpBattle", Active = false },
            new SceneObject("PopupOverTrophy") { Parent = "PopupPvpBattle", Active = false },
            new SceneObject("PopupPvpRankingReward") { Parent = "PopupPvpBattle", Active = false },
            new SceneObject("MenuInfinityBattle", "MenuInfinityBattle") { Parent = "Battle" },
            new SceneObject("PopupEndlessBattle", "PopupEndlessBattle") { Parent = "Battle", Active = false },
            new SceneObject("PopupMissionEnemy", "PopupMissionEnemy") { Parent = "PopupEndlessBattle",
                Values = { ["MissionEnemyTableObj"] = "MissionEnemyTable", ["MissionToDragObj"] = "MissionEnemyPanel" } },
            new SceneObject("MissionEnemyPanel", "UIPanel") { Parent = "PopupMissionEnemy" },
            new SceneObject("MissionEnemyTable", "UITable") { Parent = "MissionEnemyPanel" },
            new SceneObject("PopupNoStart", "PopupNoStart") { Parent = "PopupEndlessBattle", Active = false },
            new SceneObject("LabelNoStart", "UILabel") { Parent = "PopupNoStart", Values = { ["text"] = "Put a hero in your endless wave deck to start." } },

            // Dungeon tab: the floor with its enemy deck, rewards, keys and box; the search result; the older floor list.
            new SceneObject("DungeonSettingMenu", "DungeonSettingMenu") { Parent = "Dungeon", Values = { ["UserDungeonObj"] = "UserDungeon" } },
            new SceneObject("UserDungeon", "DungeonItem") { Parent = "DungeonSettingMenu" },
            new SceneObject("PopupSearchRewardNotice") { Parent = "DungeonSettingMenu", Active = false },
            new SceneObject("SearchRewardItemParent") { Parent = "PopupSearchRewardNotice" },
            new SceneObject("DungeonList", "DungeonList") { Parent = "Dungeon" },
            new SceneObject("PopupSearchReward", "PopupSearchReward") { Parent = "Dungeon", Active = false },
            new SceneObject("PopupNoSoulStone", "PopupNoSoulStone") { Parent = "Dungeon", Active = false },
        };

        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
        {
            ["DungeonSettingMenu.KeyObjList"] = 5,
        };

        /// <summary>
        /// Only the UI/DungeonItem prefab is here, and its WaveManager child is a bare, inactive
        /// object with no components; Unity's Resources.Load, by contrast, loads whatever prefab
        /// the project keeps under that path in a Resources folder.
        /// </summary>
        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>
        {
            // A floor of the older list: the scene's user and server; DungeonList hands it the deck menu.
            ["UI/DungeonItem"] = new[]
            {
                new SceneObject("DungeonItem", "DungeonItem") { Values = { ["User"] = "Database", ["Awsddb"] = "Database", ["WaveManager"] = "WaveManager" } },
                new SceneObject("WaveManager") { Active = false },
            },
        };
    }
}
