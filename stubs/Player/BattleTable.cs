// Stand-in for the Unity player: the "Battle" scene and the prefabs its HUD and battle flow load.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class BattleTable
    {
        public static readonly SceneObject[] Objects =
        {
            new SceneObject("Database", "DB", "UserInfo", "AWSDynamoDB", "yGametime"),
            new SceneObject("Main Camera", "Camera"),
            new SceneObject("UI Root", "UIRoot"),
            new SceneObject("Camera", "Camera", "AudioSource") { Parent = "UI Root" },
            new SceneObject("PlayMain", "yPlayMain", "yBattleEffectList", "yBGMList"),
            new SceneObject("Enemys"),
            new SceneObject("Armys"),
            new SceneObject("UIBars") { Parent = "UI Root" },
            new SceneObject("Numbers") { Parent = "UI Root" },
            new SceneObject("BattleMessage", "yBattleMessageMachine") { Parent = "UI Root" },
            new SceneObject("BattleUI", "yBattleUIManager") { Parent = "UI Root" },
            new SceneObject("Center") { Parent = "BattleUI" },
            new SceneObject("PlaySpeed", "yPlaySpeedButton", "UISprite") { Parent = "UI Root" },
            new SceneObject("PlayerLife", "yPlayerLifeUI") { Parent = "UI Root" },
            new SceneObject("Map", "yMapManager")
            {
                Values = { ["MapList"] = "DungeonMap,InfinityMap,PvpMap", ["EnemyPath"] = "EnemyPath0,EnemyPath1,EnemyPath2", ["ArmyPath"] = "ArmyPath0,ArmyPath1,ArmyPath2" }
            },
            new SceneObject("Timmer", "yTimmer") { Parent = "UI Root" },
            // Per side: the energy bars, the strip of unit icons and the next unit's card (the fields of yPlayMain
            // of these names take them).
            new SceneObject("PlayerEnergy", "yBattleEnergyMachine") { Parent = "UI Root", Values = { ["MyOwner"] = "PLAYER" } },
            new SceneObject("EnemyEnergy", "yBattleEnergyMachine") { Parent = "UI Root", Values = { ["MyOwner"] = "ENEMY" } },
            new SceneObject("EnemyIconManager", "yBattleIconManager") { Parent = "UI Root", Values = { ["MyOwner"] = "ENEMY" } },
            new SceneObject("ArmyIconManager", "yBattleIconManager") { Parent = "UI Root", Values = { ["MyOwner"] = "PLAYER" } },
            new SceneObject("ArmyNextIcon", "yShowNextIcon") { Parent = "UI Root", Values = { ["MyOwner"] = "PLAYER" } },
            new SceneObject("EnemyNextIcon", "yShowNextIcon") { Parent = "UI Root", Values = { ["MyOwner"] = "ENEMY" } },
            new SceneObject("LeftEnergy", "yLeftEnergy") { Parent = "UI Root" },
            new SceneObject("AutoBattle", "yAutoBattleButton") { Parent = "UI Root" },
            new SceneObject("LoadingContents", "LoadingContents") { Parent = "UI Root" },
            // What opens when a battle ends: the result banners (instantiated under BattleUI's Center), the
            // reward popups, the menu back to the lobby; and the option popup.
            new SceneObject("Banners") { Parent = "UI Root", Active = false },
            new SceneObject("UIResources0", "UILabel") { Parent = "Banners", Values = { ["text"] = "WIN" } },
            new SceneObject("UIResources1", "UILabel") { Parent = "Banners", Values = { ["text"] = "LOSE" } },
            new SceneObject("UIResources2", "UILabel") { Parent = "Banners", Values = { ["text"] = "DRAW" } },
            new SceneObject("UIResources3", "UILabel") { Parent = "Banners", Values = { ["text"] = "CLEAR" } },
            new SceneObject("UIResources4", "UILabel") { Parent = "Banners", Values = { ["text"] = "FAIL" } },
            new SceneObject("UIResources5", "UILabel") { Parent = "Banners", Values = { ["text"] = "FIGHT" } },
            new SceneObject("PopupDungeonReward", "PopupDungeonReward") { Parent = "UI Root", Active = false, Values = { ["PlayMenuObj"] = "PlayMain" } },
            new SceneObject("PopupInfinityReward", "PopupInfinityReward") { Parent = "UI Root", Active = false, Values = { ["PlayMenuObj"] = "PlayMain" } },
            new SceneObject("MyMenu") { Parent = "UI Root", Active = false },
            new SceneObject("BattleOption", "yBattleOption") { Parent = "UI Root", Active = false },
            // The battle tutorial over the HUD: its steps in order (a pause while the first is read, the second
            // saved, the last pointing at the speed button and closing the battle tutorial), the speech bubble, the
            // pointer and the focus box.
            new SceneObject("BattleTutorial", "yTutorialManager")
            {
                Parent = "UI Root",
                Values = { ["Type"] = "Battle", ["BG"] = "TutorialBG", ["ShowTouchTarget"] = "TouchTarget", ["FocusBox"] = "FocusBox" }
            },
            new SceneObject("TutorialBG", "UISprite", "BoxCollider") { Parent = "BattleTutorial" },
            new SceneObject("Step1", "yTutorial") { Parent = "BattleTutorial", Placeholder = false, Values = { ["Content"] = "BattleTutorial1", ["DelayTimes"] = "1", ["BattlePause"] = "true" } },
            new SceneObject("Step2", "yTutorial") { Parent = "BattleTutorial", Placeholder = false, Values = { ["Content"] = "BattleTutorial2", ["Save"] = "true" } },
            new SceneObject("Step3", "yTutorial") { Parent = "BattleTutorial", Placeholder = false, Values = { ["Content"] = "BattleTutorial3", ["TargetName"] = "PlaySpeed", ["BattleSave"] = "true" } },
            new SceneObject("Contents", "yTutorialContents") { Parent = "BattleTutorial", Values = { ["MyLabel"] = "TutorialLabel" } },
            new SceneObject("TutorialLabel", "UILabel", "UILocalize") { Parent = "Contents" },
            new SceneObject("TouchTarget", "UISprite") { Parent = "BattleTutorial", Active = false },
            new SceneObject("FocusBox", "yFocusbox") { Parent = "BattleTutorial", Active = false },
            // The three maps (scenery for the dungeon, endless and PvP battles) and the one lane that yMapManager
            // gives every map: each side starts at its end and walks to the other side's gate.
            new SceneObject("Maps") { Active = false },
            new SceneObject("DungeonMap") { Parent = "Maps" },
            new SceneObject("InfinityMap") { Parent = "Maps" },
            new SceneObject("PvpMap") { Parent = "Maps" },
            new SceneObject("EnemyStartPoint") { Parent = "Map", Position = new Vector3(0f, 0f, 30f) },
            new SceneObject("EnemyPath0") { Parent = "Map", Position = new Vector3(0f, 0f, 10f) },
            new SceneObject("EnemyPath1") { Parent = "Map", Position = new Vector3(0f, 0f, -10f) },
            new SceneObject("EnemyPath2") { Parent = "Map", Position = new Vector3(0f, 0f, -32f) },
            new SceneObject("ArmyStartPoint") { Parent = "Map", Position = new Vector3(0f, 0f, -30f) },
            new SceneObject("ArmyPath0") { Parent = "Map", Position = new Vector3(0f, 0f, -10f) },
            new SceneObject("ArmyPath1") { Parent = "Map", Position = new Vector3(0f, 0f, 10f) },
            new SceneObject("ArmyPath2") { Parent = "Map", Position = new Vector3(0f, 0f, 32f) },
        };

        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
        {
            ["yBattleEffectList.EffectList"] = 6,
            ["yBattleEffectList.EffectSound"] = 1,
            ["yBattleUIManager.UIResources"] = 6,
            ["yPlayHeart.SpriteList"] = 3,
            ["yBattleEnergyMachine.Energylist"] = 10,
            ["yBGMList.Dungeon"] = 1,
            ["yBGMList.EndlessBattle"] = 1,
            ["yBGMList.PVP"] = 1,
            ["yBGMList.PlayEffectSounds"] = 5,
            ["yTimmer.Min"] = 2,
            ["yTimmer.Sec"] = 2,
            ["yTutorialContents.Soundlist"] = 2,
        };

        // The battle's unit icons are MenuTable's UI/UnitIcon.
        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>();
    }
}
