// Stand-in for the Unity player: the unit prefabs (Unit/<name>), the projectiles and effects they load, and the
// models' clips (their states' lengths, behaviours and events).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
    public static class UnitTable
    {
        // A unit's attack by its kind: attack type, shoot type, hit type, battle range, attack range, range trigger's radius.
        static readonly Dictionary<string, string[]> Kinds = new Dictionary<string, string[]>
        {
            ["Single"] = new[] { "MELEE", "SWORD", "SINGLE", "1.5", "2.5", "6" },
            ["Double"] = new[] { "MELEE", "SWORD", "DOUBLE", "1.5", "2.5", "6" },
            ["Wide"] = new[] { "MELEE", "SWORD", "WIDE", "1.5", "3", "6" },
            ["Arrow"] = new[] { "RANGE", "ARROW", "SINGLE", "7", "9", "9" },
            ["Elec"] = new[] { "RANGE", "ELEC", "SINGLE", "7", "9", "9" },
            ["Magic"] = new[] { "MAGIC", "MAGIC", "SINGLE", "7", "9", "9" },
            ["Bomb"] = new[] { "CANNON", "BOMB", "SINGLE", "8", "10", "10" },
        };

        // A unit: its root with what every unit carries, its model (the Animator and yAnimationEvent), its skill,
        // passive or spell classes, and the root's values and effect children ("Type.field=value", "child:Name[:Component]").
        static SceneObject[] Unit(string name, string kind, string classes, params string[] values)
        {
            SceneObject root = new SceneObject(name, new[] { "yUnitAttribute", "Seeker", "RVOController", "yAstarNavigation", "yUnitCtrl" }
                .Concat(kind == null ? new string[0] : new[] { "yRangeSystem", "yUnitSoundList", "CapsuleCollider", "SphereCollider" })
                .Concat(classes.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)).ToArray()) { Placeholder = false };
            List<SceneObject> all = new List<SceneObject> { root };
            if (kind == null)
            {
                root.Values["UnitType"] = "SPELL";
                root.Values["Movespeed"] = "0";
            }
            else
            {
                string[] k = Kinds[kind];
                root.Values["MyAttackType"] = k[0];
                root.Values["MyShootType"] = k[1];
                root.Values["MyHitType"] = k[2];
                root.Values["fMyBattleRange"] = k[3];
                root.Values["fMyAttackRange"] = k[4];
                root.Values["SphereCollider.radius"] = k[5];
                // The body is the trigger and the range sphere is not: a range meets bodies (not other ranges), and so
                // does a bomb's blast.
                root.Values["CapsuleCollider.isTrigger"] = "true";
                root.Values["bShowHP"] = "true";
                SceneObject model = new SceneObject("Model", "Animator", "yAnimationEvent") { Placeholder = false };
                model.Values["MyManager"] = name;
                all.Add(model);
            }
            foreach (string v in values)
            {
                if (v.StartsWith("child:"))
                    all.Add(new SceneObject(v.Split(':')[1], v.Split(':').Skip(2).ToArray()) { Placeholder = false });
                else
                    root.Values[v.Substring(0, v.IndexOf('='))] = v.Substring(v.IndexOf('=') + 1);
            }
            return all.ToArray();
        }

        static SceneObject[] Plain(string name, params string[] components)
        {
            return new[] { new SceneObject(name, components) { Placeholder = false } };
        }

        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>
        {
            ["Unit/Dealer"] = Unit("Dealer", "Arrow", "yBraveBrotherDealerSkill"),
            ["Unit/Avenger"] = Unit("Avenger", "Single", "yUnitRevengeSkill"),
            ["Unit/DoubleAxe"] = Unit("DoubleAxe", "Double", ""),
            ["Unit/Cannon"] = Unit("Cannon", "Bomb", ""),
            ["Unit/CowardBill"] = Unit("CowardBill", "Single", "yBillSkill yBillPassive", "CoolTime=10", "MyCheckTime=1"),
            ["Unit/Defender"] = Unit("Defender", "Single", "yBraveBrotherTankerSkill", "Heal=0.05", "Cooltime=5"),
            ["Unit/Angel"] = Unit("Angel", "Magic", "yAngelSkill yAngelPassive", "CoolTime=10", "yAngelPassive.Value=0.05"),
            ["Unit/Twohand"] = Unit("Twohand", "Wide", ""),
            ["Unit/Wizard"] = Unit("Wizard", "Magic", "yWizardSkill", "CoolTime=8", "Damage=40", "SkillEffects=SkillEffect0,SkillEffect1", "child:SkillEffect0", "child:SkillEffect1"),
            ["Unit/Manticore"] = Unit("Manticore", "Single", "yManticoreSkill yManticorePassive", "CoolTime=10", "Damage=2", "Keeptime=6", "Ticktime=1"),
            ["Unit/Healer"] = Unit("Healer", "Magic", "yUnitHealSkill", "CoolTime=5", "Heal=0.2", "SkillCheckTime=0.5"),
            ["Unit/SkullMusketeer"] = Unit("SkullMusketeer", "Arrow", ""),
            ["Unit/Slayer"] = Unit("Slayer", "Single", "ySlayerSkill", "CoolTime=8", "ySlayerSkill.Value=0.5", "SkillEffects=SkillEffect0", "child:SkillEffect0"),
            ["Unit/Warlock"] = Unit("Warlock", "Magic", "yWarlockSill", "CoolTime=8", "SkillEffects=SkillEffect0,SkillEffect1", "child:SkillEffect0", "child:SkillEffect1"),
            ["Unit/Crap"] = Unit("Crap", "Single", "yCrapPassive", "DeathEffect=DeathEffect", "child:DeathEffect"),
            ["Unit/Skeleton"] = Unit("Skeleton", "Single", ""),
            ["Unit/Mechanic"] = Unit("Mechanic", "Elec", "yMechanicSkill", "CoolTime=8", "reSkillEffect=ChainLightning", "child:ChainLightning:yChainLightning"),
            ["Unit/Meteor"] = Unit("Meteor", null, "yMagicMeteo", "resourceEffects=Effect0,Effect1", "SoundList=Appear,Strike", "child:Effect0", "child:Effect1"),
            ["Unit/Thunderbolt"] = Unit("Thunderbolt", null, "yThunderbolt", "resourceEffects=Effect0,Effect1,Effect2", "SoundList=Appear,Strike", "child:Effect0", "child:Effect1", "child:Effect2"),
            ["Unit/SkullSwordsman"] = Unit("SkullSwordsman", "Single", ""),
            ["Unit/Others/Arrow"] = Plain("Arrow", "yRangeArrowCtrl"),
            ["Unit/Others/Elecball"] = Plain("Elecball", "yRangeArrowCtrl"),
            ["Unit/Others/Magicball"] = Plain("Magicball", "yRangeArrowCtrl"),
            ["Unit/Others/Bomb"] = new[]
            {
                new SceneObject("Bomb", "yShootedBombCtrl", "SphereCollider") { Placeholder = false, Values = { ["Shell"] = "Shell", ["ExplosionEffect"] = "Explosion", ["SphereCollider.enabled"] = "false", ["radius"] = "2" } },
                new SceneObject("Shell") { Placeholder = false },
                new SceneObject("Explosion") { Placeholder = false, Active = false },
            },
            ["UI/HP_Bar"] = new[]
            {
                new SceneObject("HP_Bar", "UISprite", "yUiPosition") { Placeholder = false, Values = { ["MyBar"] = "HP_Bar" } },
                new SceneObject("Slider", "UISlider") { Placeholder = false, Values = { ["foregroundWidget"] = "HP_Bar" } },
            },
            ["UI/Number"] = Plain("Number", "yUINumber"),
        };

        // Every model's states: idle and run loop; attack, damage and skill go back to idle; die stays.
        public static readonly Dictionary<string, Clip> Clips = new Dictionary<string, Clip>
        {
            ["idle"] = new Clip { Loop = true },
            ["run"] = new Clip { Loop = true },
            ["attack01"] = new Clip { Length = 0.6f, Next = "idle", Behaviours = new[] { "yAttackAniState" }, Events = { [0.3f] = "OnAttack" } },
            ["damage"] = new Clip { Length = 0.4f, Next = "idle", Behaviours = new[] { "yDamageAniState" } },
            ["die"] = new Clip { Length = 2f, Behaviours = new[] { "yDeadAniState" }, Events = { [0.5f] = "OnDeadEffect" } },
            ["skill"] = new Clip { Length = 1f, Next = "idle", Behaviours = new[] { "ySkillAniState" }, Events = { [0.2f] = "OnSkillStart", [0.5f] = "OnSkill01" } },
        };
    }
}
