/*
 * Checks unit combat rules in a stripped Battle scene. Stage loads the scene with its wave flow
 * off and two gates 80 apart on the x axis; Spawn creates a level 1 unit of a named prefab through
 * yPlayMain's own private create methods and then places it. Tests run unpaced game time and read
 * HP, states, debuffs, attack delays and the screen text to check melee reach, projectiles, bombs,
 * healing, auras, marks, area spells and treasures. Still and DontMove pin units in place, and a
 * long attack delay keeps bystanders from attacking; each Stage call starts the scene over.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CombatTests
{
    // The Battle scene as the Player builds it, its own wave flow stopped so that only the test's units fight.
    static yPlayMain Stage()
    {
        Game.LoadBundles();
        Game.Start("Battle");
        yPlayMain main = Game.Find<yPlayMain>();
        main.enabled = false;
        yMapManager map = Game.Find<yMapManager>();
        // Player units walk toward x = 40 and enemies toward x = −40, whatever the gates' names
        // say; the stop test sees a player unit move to larger x.
        map.ArmyPath = new[] { new GameObject("EnemyGate") };
        map.ArmyPath[0].transform.position = new Vector3(40f, 0f, 0f);
        map.EnemyPath = new[] { new GameObject("ArmyGate") };
        map.EnemyPath[0].transform.position = new Vector3(-40f, 0f, 0f);
        return main;
    }

    // A unit made as yPlayMain.CreateEnemy/CreateArmy make it (the prefab, its side, its stats, its list), moved to x.
    static yUnitCtrl Spawn(string name, yUnitCtrl.UNITOWNER side, float x)
    {
        // First throws if no monster data has that image name.
        MonsterData data = jAssetBundleMng.MngMonsterData.GetMonsterTotalData().Values.First(m => m.MonsterImgName == name);
        HaveMonster monster = new HaveMonster { MonsterCode = data.MonsterCode, MonsterLv = 1, MonsterRank = "M" };
        yPlayMain main = Game.Find<yPlayMain>();
        string create = side == yUnitCtrl.UNITOWNER.ENEMY ? "CreateEnemy" : "CreateArmy";
        // The private method is invoked by reflection with the monster and false; the new unit is
        // then the last entry in its side's list.
        typeof(yPlayMain).GetMethod(create, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { monster, false });
        GameObject unit = (side == yUnitCtrl.UNITOWNER.ENEMY ? main.EnemyList : main.ArmyList).Last();
        unit.transform.position = new Vector3(x, 0f, 0f);
        return unit.GetComponent<yUnitCtrl>();
    }

    static void Frames(float seconds)
    {
        Game.Unpaced(() => Game.Run("wait " + seconds));
    }

    static bool Until(System.Func<bool> condition, float seconds)
    {
        return Game.Unpaced(() => Game.Until(condition, seconds));
    }

    static yUnitAttribute Att(yUnitCtrl unit)
    {
        return unit.GetComponent<yUnitAttribute>();
    }

    static bool Hurt(yUnitCtrl unit)
    {
        // A unit counts as hurt once its HP is below its maximum.
        return Att(unit).HP < Att(unit).MAXHP;
    }

    const yUnitCtrl.UNITOWNER Player = yUnitCtrl.UNITOWNER.PLAYER;
    const yUnitCtrl.UNITOWNER Enemy = yUnitCtrl.UNITOWNER.ENEMY;

    [Fact]
    public void UnitsFightWithHpBarsAndNumbersAndTheirCorpsesAreRemoved()
    {
        yPlayMain main = Stage();
        yUnitCtrl skeleton = Spawn("Skeleton", Player, 0f);
        yUnitCtrl swordsman = Spawn("SkullSwordsman", Enemy, 3f);

        Assert.True(Until(() => Game.Screen().Contains("UI Root/Numbers/Number") && Hurt(skeleton) && Hurt(swordsman), 5f));
        // The bars share a name: their places in the paths left out.
        string screen = System.Text.RegularExpressions.Regex.Replace(Game.Screen(), @"\[\d+\]", "");
        // A red bar and a blue bar are shown; the blue one is the player unit's, because it
        // disappears once the skeleton is removed.
        Assert.Contains("UI Root/UIBars/HP_Bar(Clone) [bar_red]", screen);
        Assert.Contains("UI Root/UIBars/HP_Bar(Clone) [bar_blue]", screen);
        // A downed unit moves to the PlayerCorpse layer and its collider is disabled, but it stays
        // in the army list until its corpse is removed within 13 s.
        Assert.True(Until(() => skeleton.MyState == yUnitCtrl.EnemyState.DOWN, 30f));
        Assert.Equal(LayerMask.NameToLayer("PlayerCorpse"), skeleton.gameObject.layer);
        Assert.False(skeleton.GetComponent<CapsuleCollider>().enabled);
        Assert.Contains(skeleton.gameObject, main.ArmyList);
        Frames(0.1f);
        // With its only foe down, the swordsman must leave the BATTLE state within 0.1 s.
        Assert.NotEqual(yUnitCtrl.EnemyState.BATTLE, swordsman.MyState);

        Assert.True(Until(() => skeleton == null, 13f));
        Assert.Empty(main.ArmyList);
        Assert.Single(main.EnemyList);
        Assert.DoesNotContain("[bar_blue]", Game.Screen());
        Game.NoErrorsFrom("yUnitCtrl");
        Game.NoErrorsFrom("yUnitAttribute");
    }

    [Fact]
    public void AStoppedUnitStaysWhereItIsUntilResumed()
    {
        Stage();
        yUnitCtrl skeleton = Spawn("Skeleton", Player, 0f);
        yAstarNavigation nav = skeleton.GetComponent<yAstarNavigation>();
        Frames(1f);
        // Stop must hold the unit still for a full second; after Resume it moves on toward larger
        // x.
        nav.Stop();
        Vector3 stopped = skeleton.transform.position;
        Frames(1f);
        Assert.Equal(stopped, skeleton.transform.position);
        nav.Resume();
        Frames(1f);
        Assert.True(skeleton.transform.position.x > stopped.x);
    }

    // The number of the enemies around x = 1.3 that the unit's first blow hurts.
    static int FirstBlow(string attacker)
    {
        Stage();
        yUnitCtrl unit = Spawn(attacker, Player, 0f);
        // Three defenders stand 1.2, 1.3 and 1.4 from the attacker, the first two shifted 0.6 to
        // either side in z; a 100 s attack delay keeps them from striking back.
        yUnitCtrl[] enemies = { Spawn("Defender", Enemy, 1.2f), Spawn("Defender", Enemy, 1.3f), Spawn("Defender", Enemy, 1.4f) };
        enemies[0].transform.position += new Vector3(0f, 0f, 0.6f);
        enemies[1].transform.position -= new Vector3(0f, 0f, 0.6f);
        foreach (yUnitCtrl e in enemies)
            e.fMyAttackDelay = 100f;
        // The count is taken as soon as any defender is hurt, so it gives the number struck by the
        // first blow.
        Assert.True(Until(() => enemies.Any(Hurt), 5f));
        return enemies.Count(Hurt);
    }

    [Fact]
    public void MeleeHitsOneTheTwoNearestOrAllInReach()
    {
        // Skeleton hits one, DoubleAxe two and Twohand all three.
        Assert.Equal(1, FirstBlow("Skeleton"));
        Assert.Equal(2, FirstBlow("DoubleAxe"));
        Assert.Equal(3, FirstBlow("Twohand"));
    }

    // The projectile that the shooter's first attack loads, and the target's loss when it lands.
    static float Shot(string shooter, string projectile)
    {
        Stage();
        Spawn(shooter, Player, 0f);
        yUnitCtrl target = Spawn("Defender", Enemy, 7f);
        // The target is held at x = 7; a clone of the named projectile must appear within 5 s,
        // followed by a hit within 3 s.
        target.DontMove();
        Assert.True(Until(() => GameObject.Find(projectile + "(Clone)") != null, 5f));
        Assert.True(Until(() => Hurt(target), 3f));
        return Att(target).MAXHP - Att(target).HP;
    }

    [Fact]
    public void ArrowsElecballsAndMagicballsHitTheirTarget()
    {
        // Arrows take 26, elecballs 45 and magicballs 40 from a Defender.
        Assert.Equal(26f, Shot("Dealer", "Arrow"));
        Assert.Equal(45f, Shot("Mechanic", "Elecball"));
        Assert.Equal(40f, Shot("Wizard", "Magicball"));
    }

    [Fact]
    public void AnArrowWhoseTargetIsGoneIsRemoved()
    {
        Stage();
        Spawn("Dealer", Player, 0f);
        yUnitCtrl crab = Still(Spawn("Crap", Enemy, 7f));
        Assert.True(Until(() => GameObject.Find("Arrow(Clone)") != null, 5f));
        // When the target dies while the arrow is in flight, the arrow must be gone within a
        // second.
        crab.OnDeathEffect();
        Frames(1f);
        Assert.Null(GameObject.Find("Arrow(Clone)"));
        Game.NoErrorsFrom("yRangeArrowCtrl");
    }

    [Fact]
    public void BombsHitEveryEnemyNearTheirFallOnce()
    {
        Stage();
        yUnitCtrl cannon = Spawn("Cannon", Player, 0f);
        // The defenders at 7 and 8 lie near the bomb's fall; the one at 12 does not.
        yUnitCtrl near = Spawn("Defender", Enemy, 7f), beside = Spawn("Defender", Enemy, 8f), far = Spawn("Defender", Enemy, 12f);
        foreach (yUnitCtrl e in new[] { near, beside, far })
            e.DontMove();
        Assert.True(Until(() => Hurt(near), 5f));
        // The extra half second lets any further hits land: each near defender must have lost the
        // cannon's AP exactly once, and the far one nothing.
        Frames(0.5f);
        Assert.Equal(Att(cannon).AP, Att(near).MAXHP - Att(near).HP);
        Assert.Equal(Att(cannon).AP, Att(beside).MAXHP - Att(beside).HP);
        Assert.False(Hurt(far));
    }

    // A unit that stays where it is and does not attack.
    static yUnitCtrl Still(yUnitCtrl unit)
    {
        unit.DontMove();
        unit.fMyAttackDelay = 1000f;
        return unit;
    }

    [Fact]
    public void HealersHealHurtFriendsAndAngelsClearTheirDebuffs()
    {
        Stage();
        yUnitCtrl healer = Still(Spawn("Healer", Player, 0f));
        yUnitCtrl friend = Still(Spawn("Skeleton", Player, 1f));
        Frames(0.1f);
        // Each unit takes 50; after 6 s the healer is at 190 and the skeleton at 90.
        healer.OnDamage(50f, null, null);
        friend.OnDamage(50f, null, null);
        Frames(6f);
        Assert.Equal(190f, Att(healer).HP);
        Assert.Equal(90f, Att(friend).HP);
        Frames(1f);
        Assert.Contains("UI Root/Numbers/Number30/3 [Number_3]", Game.Screen());

        Stage();
        yUnitCtrl angel = Still(Spawn("Angel", Player, 0f));
        friend = Still(Spawn("Defender", Player, 1f));
        Frames(0.1f);
        // The friend is stunned and loses 100; 5.1 s later it is healed to 530 with the stun still
        // on, and within 6 more seconds the angel has cleared the stun.
        Att(friend).AddDeBuff(yUnitAttribute.DEBUFF_TYPE.STURN, 0f, 100f, 0f);
        friend.OnDamage(100f, null, null);
        Frames(5.1f);
        Assert.Equal(530f, Att(friend).HP);
        Assert.True(Att(friend).CheckState(yUnitAttribute.DEBUFF_TYPE.STURN));
        Frames(6f);
        Assert.False(Att(friend).CheckState(yUnitAttribute.DEBUFF_TYPE.STURN));
    }

    [Fact]
    public void BraveBrothersPairTheDealerAttacksTwiceAsOftenAndTheTankerHeals()
    {
        Stage();
        yUnitCtrl dealer = Spawn("Dealer", Player, 0f);
        Frames(0.1f);
        yUnitCtrl defender = Spawn("Defender", Player, 1f);
        dealer.DontMove();
        defender.DontMove();
        Frames(0.1f);
        // While both brothers are on the field, the dealer's attack delay is half its SP, and the
        // defender heals from 100 damage back to 530 within 5.1 s.
        Assert.Equal(Att(dealer).SP * 0.5f, dealer.fMyAttackDelay, 3);
        defender.OnDamage(100f, null, null);
        Frames(5.1f);
        Assert.Equal(530f, Att(defender).HP);
        // Once the defender dies of 1000 damage and is removed, the dealer's delay returns to its
        // full SP.
        defender.OnDamage(1000f, null, null);
        Frames(6f);
        Assert.Equal(0f, Att(defender).HP);
        Assert.True(Until(() => defender == null, 7f));
        Assert.Equal(Att(dealer).SP, dealer.fMyAttackDelay, 3);
    }

    [Fact]
    public void SlayersRaiseTheAttackOfFriendsAndAvengersReturnTheDamageTaken()
    {
        Stage();
        yUnitCtrl slayer = Still(Spawn("Slayer", Player, 0f));
        yUnitCtrl friend = Still(Spawn("Skeleton", Player, 1f));
        Frames(9f);
        // Nine seconds in, the aura makes damage 1.5 times AP for both the friend and the slayer;
        // 3 s later the friend's damage is back to plain AP.
        Assert.Equal(Att(friend).AP * 1.5f, Att(friend).GetDamage());
        Assert.Equal(Att(slayer).AP * 1.5f, Att(slayer).GetDamage());
        Frames(3f);
        Assert.Equal(Att(friend).AP, Att(friend).GetDamage());

        Stage();
        yUnitCtrl avenger = Spawn("Avenger", Player, 0f);
        yUnitCtrl target = Still(Spawn("Defender", Enemy, 1.4f));
        Frames(0.1f);
        // The avenger takes 100, and its next hit on the target deals AP plus 50, half the damage
        // taken.
        avenger.OnDamage(100f, null, null);
        Assert.True(Until(() => Hurt(target), 5f));
        Assert.Equal(Att(avenger).AP + 50f, Att(target).MAXHP - Att(target).HP);
    }

    [Fact]
    public void CowardBillHealsWhenHalfDownAndDrawsTheEnemysAttacks()
    {
        Stage();
        yUnitCtrl bill = Spawn("CowardBill", Player, 0f);
        yUnitCtrl friend = Spawn("Skeleton", Player, 2f);
        yUnitCtrl enemy = Still(Spawn("Skeleton", Enemy, 3f));
        Frames(0.5f);
        // The enemy is made to seek the other friend; within 1.1 s it must have switched to Bill.
        enemy.OnChangeState(yUnitCtrl.EnemyState.SEEK);
        enemy.MyTarget = friend.gameObject;
        Frames(1.1f);
        Assert.Equal(bill.gameObject, enemy.MyTarget);
        bill.fMyAttackDelay = 1000f;
        // After 420 damage, Bill's heal must lift him above 400 within 11 s, ending at 500.
        bill.OnDamage(420f, null, null);
        Assert.True(Until(() => Att(bill).HP > 400f, 11f));
        Assert.Equal(500f, Att(bill).HP);
    }

    [Fact]
    public void WarlocksSecondMarkKillsAndManticoresPoisonAndSlow()
    {
        Stage();
        yUnitCtrl warlock = Still(Spawn("Warlock", Player, 0f));
        yUnitCtrl target = Still(Spawn("Defender", Enemy, 5f));
        // The first mark leaves the target at full HP; a later one downs it within 10 s.
        Assert.True(Until(() => Att(target).CheckState(yUnitAttribute.DEBUFF_TYPE.DETHMARK), 10f));
        Assert.Equal(Att(target).MAXHP, Att(target).HP);
        Assert.True(Until(() => target.MyState == yUnitCtrl.EnemyState.DOWN, 10f));

        Stage();
        Still(Spawn("Manticore", Player, 0f));
        target = Still(Spawn("Defender", Enemy, 2f));
        Frames(0.1f);
        // The manticore slows the target, raising its attack delay to 1.3 times SP, then poisons
        // it; 3 s after the poison shows, HP is 94% of the maximum.
        Assert.Equal(Att(target).SP * 1.3f, target.fMyAttackDelay, 3);
        Assert.True(Until(() => Att(target).CheckState(yUnitAttribute.DEBUFF_TYPE.ADDICTEDPER), 11f));
        Frames(3f);
        Assert.Equal(Att(target).MAXHP * 0.94f, Att(target).HP, 1);
    }

    // Defenders made from a prefab that hides their health bar.
    static void BarsHidden()
    {
        ((GameObject)Resources.Load("Unit/Defender")).GetComponent<yUnitAttribute>().bShowHP = false;
    }

    [Fact]
    public void UnitsWithoutAHealthBarAreHealedAndDieOfASecondMark()
    {
        Stage();
        // Called after Stage and before Spawn, so the next Defender spawned comes from the changed
        // prefab.
        BarsHidden();
        Still(Spawn("Angel", Player, 0f));
        yUnitCtrl friend = Still(Spawn("Defender", Player, 1f));
        Frames(0.1f);
        // Without a health bar, the angel's heal still lifts the friend to 530.
        friend.OnDamage(100f, null, null);
        Frames(5.1f);
        Assert.Equal(530f, Att(friend).HP);
        Game.NoErrorsFrom("yUnitAttribute");

        Stage();
        BarsHidden();
        Still(Spawn("Warlock", Player, 0f));
        yUnitCtrl target = Still(Spawn("Defender", Enemy, 5f));
        Assert.True(Until(() => target.MyState == yUnitCtrl.EnemyState.DOWN, 20f));
    }

    [Fact]
    public void WizardsFreezeCrabsEatThreeSpellsThenExplodeAndMechanicsLightningJumps()
    {
        Stage();
        Still(Spawn("Wizard", Player, 0f));
        yUnitCtrl target = Still(Spawn("Defender", Enemy, 5f)), beside = Still(Spawn("Skeleton", Enemy, 6f));
        // The wizard's frost nova also catches the skeleton beside the target, and the target
        // loses 40.
        Assert.True(Until(() => Att(beside).CheckState(yUnitAttribute.DEBUFF_TYPE.FROSTNOVA), 10f));
        Assert.True(Att(target).CheckState(yUnitAttribute.DEBUFF_TYPE.FROSTNOVA));
        Assert.Equal(Att(target).MAXHP - 40f, Att(target).HP);

        Stage();
        Still(Spawn("Warlock", Player, 0f));
        yUnitCtrl crab = Still(Spawn("Crap", Enemy, 5f));
        yUnitCtrl neighbour = Still(Spawn("Skeleton", Player, 6f));
        // The warlock's spells on the Crap unit end in its explosion, which also downs the
        // neighbouring player Skeleton at x = 6.
        Assert.True(Until(() => crab == null, 30f));
        Assert.Equal(yUnitCtrl.EnemyState.DOWN, neighbour.MyState);

        Stage();
        Still(Spawn("Mechanic", Player, 0f));
        yUnitCtrl[] chained = { Still(Spawn("Defender", Enemy, 5f)), Still(Spawn("Defender", Enemy, 7f)), Still(Spawn("Defender", Enemy, 9f)) };
        Frames(10f);
        // The lightning jumps across all three defenders, 2 apart, and each loses 150 within 10 s.
        Assert.All(chained, e => Assert.Equal(Att(e).MAXHP - 150f, Att(e).HP));
    }

    [Fact]
    public void ThunderboltsStunAndMeteorsShareTheirDamageAmongEveryEnemy()
    {
        yPlayMain main = Stage();
        Spawn("Thunderbolt", Player, 0f);
        yUnitCtrl[] enemies = { Still(Spawn("Skeleton", Enemy, 5f)), Still(Spawn("Defender", Enemy, 30f)) };
        // The thunderbolt leaves the army list within 6.5 s, and a second later both enemies,
        // including the one at x = 30, are stunned.
        Frames(6.5f);
        Assert.Empty(main.ArmyList);
        Frames(1f);
        Assert.All(enemies, e => Assert.True(Att(e).CheckState(yUnitAttribute.DEBUFF_TYPE.STURN)));

        Stage();
        yUnitAttribute meteor = Att(Spawn("Meteor", Player, 0f));
        enemies = new[] { Still(Spawn("Defender", Enemy, 5f)), Still(Spawn("Defender", Enemy, 30f)) };
        Frames(2f);
        // An enemy thunderbolt at x = 20 makes three enemies, so each defender loses a third of
        // the meteor's AP, and the thunderbolt is gone.
        yUnitCtrl thunderbolt = Spawn("Thunderbolt", Enemy, 20f);
        Frames(5.5f);
        Assert.All(enemies, e => Assert.Equal(Att(e).MAXHP - meteor.AP / 3f, Att(e).HP));
        Assert.True(thunderbolt == null);
        Game.NoErrorsFrom("yUnitAttribute");
    }

    [Fact]
    public void TreasuresRaiseAttackAndHealthAndAddStunVenomAndFrost()
    {
        Stage();
        HaveTreasure treasure = Game.Find<yTestUserData>().Treasure;
        // Blade and crown at level 5 raise a level 1 skeleton to 121 HP and 15.4 AP; the other
        // treasures at 400 make its blows stun.
        treasure.KingsBladeLv = treasure.KingsCrownLv = 5;
        treasure.HammerOfThunder = treasure.LoveOfWidowSpiderLv = treasure.FrozenHeartLv = 400;
        yUnitCtrl skeleton = Spawn("Skeleton", Player, 0f);
        Assert.Equal(121f, Att(skeleton).HP, 3);
        Assert.Equal(15.4f, Att(skeleton).AP, 3);
        yUnitCtrl target = Still(Spawn("Defender", Enemy, 1.4f));
        Assert.True(Until(() => Att(target).CheckState(yUnitAttribute.DEBUFF_TYPE.STURN), 5f));

        Stage();
        // The same treasure is assigned to the new scene's yTestUserData before spawning.
        Game.Find<yTestUserData>().Treasure = treasure;
        Spawn("Dealer", Player, 0f);
        Spawn("Wizard", Player, 0f);
        target = Still(Spawn("Defender", Enemy, 7f));
        Assert.True(Until(() => Att(target).CheckState(yUnitAttribute.DEBUFF_TYPE.ADDICTEDPER) && Att(target).CheckState(yUnitAttribute.DEBUFF_TYPE.FROST), 5f));
        // The frost raises the target's attack delay to 1.7 times SP.
        Assert.Equal(Att(target).SP * 1.7f, target.fMyAttackDelay, 3);
    }
}
