// Stand-in for the Unity player: the scenes that the code never names (the prototypes' and tools' scenes, each
// named after its folder), the prefabs they load and their models' clips.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
    public static class PrototypeTable
    {
        public static readonly Dictionary<string, SceneObject[]> Scenes = new Dictionary<string, SceneObject[]>
        {
            // The hero action prototype (Assets/Test): the hero among monsters and a statue, its skill buttons, camera,
            // picking and joystick.
            ["Test"] = new[]
            {
                new SceneObject("Main Camera", "Camera", "yPlayerCamera") { Position = new Vector3(0, 10, -30), Values = { ["MyPlayer"] = "Hero" } },
                new SceneObject("UI Root", "UIRoot"),
                new SceneObject("Camera", "Camera") { Parent = "UI Root" },
                new SceneObject("UIfor3DPannel") { Parent = "UI Root" },
                new SceneObject("HeroHPBar", "UISprite") { Parent = "UI Root", Values = { ["spriteName"] = "hp_bar" } },
                new SceneObject("HeroHP", "UIProgressBar") { Parent = "UI Root", Values = { ["foregroundWidget"] = "HeroHPBar" } },
                SkillButton(1, "Q", 5),
                SkillButton(2, "E", 8),
                SkillButton(3, "R", 15),
                new SceneObject("RetryBtn", "UISprite") { Parent = "UI Root", Active = false, Values = { ["spriteName"] = "btn_retry" } },
                new SceneObject("Joystick", "yVirtualJoystick", "UIPanel") { Parent = "UI Root", Values = { ["MyPanel"] = "Joystick", ["alpha"] = "0" } },
                new SceneObject("JoystickBall", "yJoystickball") { Parent = "Joystick", Placeholder = false, Values = { ["MyManager"] = "Joystick" } },
                new SceneObject("PickingSystem", "yPickingSystem") { Placeholder = false, Values = { ["UICamera"] = "Camera", ["PickCamera"] = "Main Camera",
                    ["AttackTarget"] = "Enemy", ["UILayer"] = "UI", ["mask"] = "Ground", ["NotPickMask"] = "Obstacle" } },
                new SceneObject("Hero", "yHeroCtrl", "NavMeshAgent", "CapsuleCollider") { Layer = "Player", Values = { ["MyMaxHP"] = "300",
                    ["MyDamage"] = "15 25", ["Critical"] = "30", ["AttackAnilist"] = "attack01,attack02", ["MyTomb"] = "Tomb", ["RetryBtn"] = "RetryBtn",
                    ["MyHPUI"] = "HeroHP" } },
                new SceneObject("HeroModel", "Animation", "yCharacterAniEvent") { Parent = "Hero" },
                Range("HeroRange", "Hero", 9),
                new SceneObject("Tomb") { Parent = "Hero", Active = false },
                new SceneObject("Statue", "yStatue", "CapsuleCollider") { Position = new Vector3(0, 0, 1), Layer = "Enemy", Placeholder = false,
                    Values = { ["MyMaxHP"] = "40" } },
            }.Concat(Monster(1, new Vector3(1.5f, 0, 0), 60)).Concat(Monster(2, new Vector3(-1.5f, 0, 0), 2000))
                .Concat(Monster(3, new Vector3(0, 0, -1.5f), 2000)).ToArray(),

            // The Mecanim hero (Assets/Resources/Scripts): the hero with its items, two enemy units standing still,
            // the ground it is picked on (its surface at z -10, in front of the picking ray's reach), the picking system
            // and the joystick.
            ["Scripts"] = new[]
            {
                new SceneObject("Database", "yGametime"),
                new SceneObject("Main Camera", "Camera"),
                new SceneObject("UI Root", "UIRoot"),
                new SceneObject("Camera", "Camera") { Parent = "UI Root" },
                new SceneObject("Numbers") { Parent = "UI Root" },
                new SceneObject("Joystick", "yVirtualJoystick", "UIPanel") { Parent = "UI Root", Values = { ["MyPanel"] = "Joystick", ["alpha"] = "0" } },
                new SceneObject("JoystickBall", "yJoystickball", "SphereCollider") { Parent = "Joystick", Position = new Vector3(100, 100, 0), Layer = "UI",
                    Placeholder = false, Values = { ["MyManager"] = "Joystick", ["radius"] = "40" } },
                new SceneObject("PickingSystem", "yPickingSystem") { Placeholder = false, Values = { ["UICamera"] = "Camera", ["PickCamera"] = "Main Camera",
                    ["AttackTarget"] = "Enemy", ["UILayer"] = "UI", ["mask"] = "Ground", ["NotPickMask"] = "Obstacle" } },
                new SceneObject("Ground", "BoxCollider") { Position = new Vector3(0, 0, 990), Layer = "Ground", Values = { ["size"] = "2000 2000 2000" } },
                new SceneObject("Items", "yItemlist") { Values = { ["Weaponlist"] = "Sword", ["Shieldlist"] = "Shield" } },
                new SceneObject("Sword") { Parent = "Items" },
                new SceneObject("Shield") { Parent = "Items" },
                new SceneObject("Hero", "yPlayerCtrl", "NavMeshAgent", "yRangeSystem", "SphereCollider", "yUnitAttribute", "Animator") {
                    Position = new Vector3(0, 0, -10), Layer = "Player", Placeholder = false, Values = { ["WeaponR"] = "WeaponR", ["WeaponL"] = "WeaponL",
                    ["Itemlist"] = "Items", ["Targetlayer"] = "9", ["isTrigger"] = "True", ["radius"] = "4", ["HP"] = "500", ["AP"] = "30" } },
                new SceneObject("WeaponR") { Parent = "Hero" },
                new SceneObject("WeaponL") { Parent = "Hero" },
                // What an enemy's death reaches: the map's play manager (idle: no battle runs here) with its gold label
                // and timer; the map is the same scenery for every battle kind.
                new SceneObject("Timmer", "yTimmer") { Parent = "UI Root" },
                new SceneObject("LabelGetGold", "UILabel") { Parent = "UI Root" },
                new SceneObject("PlayMain", "yPlayMain") { Placeholder = false, Values = { ["yPlayMain.enabled"] = "False", ["LabelGetGold"] = "LabelGetGold" } },
                new SceneObject("Map", "yMapManager") { Placeholder = false, Values = { ["MapList"] = "Scenery,Scenery,Scenery", ["MyPlayManager"] = "PlayMain" } },
                new SceneObject("Scenery") { Active = false },
            }.Concat(Enemy("Enemy1", new Vector3(8, 0, -10))).Concat(Enemy("Enemy2", new Vector3(-8, 0, -10))).ToArray(),
        };

        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
        {
            ["yHeroCtrl.Effectlist"] = 8,
            ["yMonsterCtrl.Effectlist"] = 3,
        };

        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>
        {
            // The Photon duel's player object, that yPlayMain creates over the network once in the room.
            ["GamePlayer"] = new[] { new SceneObject("GamePlayer", "GamePlayer", "PhotonView") { Placeholder = false } },
        };

        // The models' clips: the prototype's legacy ones (hero and monsters alike), the Mecanim hero's states.
        public static readonly Dictionary<string, Clip> Clips = new[] { "HeroModel", "MonsterModel" }.SelectMany(model => new Dictionary<string, Clip>
        {
            ["idle"] = new Clip { Loop = true },
            ["run"] = new Clip { Loop = true, Length = 0.6f, Events = { [0.3f] = "OnFootStepEffect" } },
            ["attack01"] = new Clip { Length = 1f, Events = { [0.5f] = "OnAttack" } },
            ["attack02"] = new Clip { Length = 1.2f, Events = { [0.6f] = "OnAttack" } },
            ["skill01"] = new Clip { Length = 1.5f, Events = { [0.8f] = "OnActiveSkill:1" } },
            ["skill02"] = new Clip { Loop = true },
            ["skill03"] = new Clip { Length = 1.5f },
        }.Select(pair => new KeyValuePair<string, Clip>(model + "/" + pair.Key, pair.Value))).Concat(new Dictionary<string, Clip>
        {
            ["Hero/IDLE"] = new Clip { Loop = true },
            ["Hero/RUN"] = new Clip { Loop = true },
            ["Hero/ATTACK01"] = new Clip { Length = 0.8f, Next = "IDLE", Behaviours = new[] { "yAttackAniState" }, Events = { [0.4f] = "OnAttack" } },
            ["Hero/ATTACK02"] = new Clip { Length = 0.8f, Next = "IDLE", Behaviours = new[] { "yAttackAniState" }, Events = { [0.4f] = "OnAttack" } },
            ["Hero/ATTACK03"] = new Clip { Length = 1f, Next = "IDLE", Behaviours = new[] { "yAttackAniState" }, Events = { [0.5f] = "OnAttack" } },
        }).ToDictionary(pair => pair.Key, pair => pair.Value);

        // A skill button: its radial cooldown sprite, its key and the hero's method it sends.
        static SceneObject SkillButton(int number, string key, float cooldown)
        {
            return new SceneObject("Skill" + number, "ySkillBtn", "UISprite") { Parent = "UI Root", Values = { ["spriteName"] = "skill0" + number,
                ["TestKey"] = key, ["CallFunction"] = "OnSkill0" + number, ["Cooldowntime"] = cooldown.ToString(), ["MyActionSprite"] = "Skill" + number,
                ["MyManager"] = "Hero" } };
        }

        // A range trigger that lists the targets of that layer which come into it.
        static SceneObject Range(string name, string parent, int targetLayer)
        {
            return new SceneObject(name, "yRangeSystem", "SphereCollider") { Parent = parent, Layer = "Ignore Raycast", Placeholder = false,
                Values = { ["Targetlayer"] = targetLayer.ToString(), ["isTrigger"] = "True", ["radius"] = "6" } };
        }

        // An enemy unit of the Mecanim hero's scene, standing still (its unit logic off), with its range trigger.
        static SceneObject[] Enemy(string name, Vector3 position)
        {
            return new[]
            {
                new SceneObject(name, "yUnitCtrl", "yUnitAttribute", "yAstarNavigation", "yRangeSystem", "SphereCollider", "Animator") {
                    Position = position, Layer = "Enemy", Values = { ["yUnitCtrl.enabled"] = "False", ["HP"] = "1000", ["MyHP"] = name + "HP",
                    ["Movespeed"] = "0", ["Targetlayer"] = "8", ["isTrigger"] = "True", ["radius"] = "1" } },
                new SceneObject(name + "HP", "yUiPosition") { Parent = "UI Root", Active = false },
                new SceneObject(name + "HPBar", "UISprite") { Parent = name + "HP", Values = { ["spriteName"] = "hp_bar" } },
                new SceneObject(name + "HPSlider", "UISlider") { Parent = name + "HP", Values = { ["foregroundWidget"] = name + "HPBar" } },
            };
        }

        // A monster with its model, range and HP bar.
        static SceneObject[] Monster(int number, Vector3 position, int hp)
        {
            string name = "Monster" + number;
            return new[]
            {
                new SceneObject(name, "yMonsterCtrl", "NavMeshAgent", "CapsuleCollider") { Position = position, Layer = "Enemy", Values = { ["MyMaxHP"] = hp.ToString(),
                    ["MyDamage"] = "8 12", ["AttackAnilist"] = "attack01", ["MyUI_HP"] = name + "HP" } },
                new SceneObject("MonsterModel", "Animation", "yCharacterAniEvent") { Parent = name },
                Range(name + "Range", name, 8),
                new SceneObject(name + "HPBar", "UISprite") { Parent = name, Values = { ["spriteName"] = "hp_bar" } },
                new SceneObject(name + "HP", "UISlider") { Parent = name, Values = { ["foregroundWidget"] = name + "HPBar" } },
            };
        }
    }
}
