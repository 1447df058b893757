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
            new SceneObject("PlaySpeed", "yPlaySpeedButton", "UISprite") { Parent = "UI Root" },
            new SceneObject("PlayerLife", "yPlayerLifeUI") { Parent = "UI Root" },
            new SceneObject("Map", "yMapManager"),
            new SceneObject("Timmer", "yTimmer") { Parent = "UI Root" },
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
            ["yMapManager.MapList"] = 3,
            ["yTimmer.Min"] = 2,
            ["yTimmer.Sec"] = 2,
        };

        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>();
    }
}
