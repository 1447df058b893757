// Stand-in for the Unity player: the scenes' content that no code creates. For each scene, its objects (a name,
// the components it carries by class name, whether it starts active, its parent), and the length of each scene
// array that the code indexes by a fixed count. A class not in the build yet is skipped.
using System.Collections.Generic;

namespace Player
{
    public class SceneObject
    {
        public string Name;
        public string[] Components;
        public bool Active = true;
        public string Parent;

        public SceneObject(string name, params string[] components)
        {
            Name = name;
            Components = components;
        }
    }

    public static class Scenes
    {
        public static readonly Dictionary<string, SceneObject[]> Table = new Dictionary<string, SceneObject[]>
        {
            ["LoginScene"] = new[]
            {
                new SceneObject("Database", "DB", "UserInfo", "AWSDynamoDB", "yGametime"),
                new SceneObject("UI Root", "UIRoot"),
                new SceneObject("Camera", "Camera", "AudioSource") { Parent = "UI Root" },
                new SceneObject("GoogleLogin", "jGoogleLogin") { Parent = "UI Root" },
                new SceneObject("PopupNickName", "PopupNickname") { Parent = "UI Root", Active = false },
            },
            ["Mainmenu"] = new[]
            {
                new SceneObject("Database", "DB", "UserInfo", "AWSDynamoDB", "yGametime"),
                new SceneObject("UI Root", "UIRoot", "yUIRootModify"),
                new SceneObject("Camera", "Camera", "AudioSource") { Parent = "UI Root" },
                new SceneObject("MenuPanel", "UIPanel", "yPanelCtrl") { Parent = "UI Root" },
            },
            ["Battle"] = new[]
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
            },
        };

        // "Class.field": the length of an array the code indexes by a fixed count.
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
    }
}
