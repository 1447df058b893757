// The prototypes' scenes as the Player builds them: the hero action prototype, the Mecanim hero, the Photon duel.
using UnityEngine;
using Xunit;

public class PrototypeTests
{
    // The hero breaks the statue nearest to it, then kills the weak monster (a damage number rises), its skill key
    // starts the cooldown, and the two strong monsters left kill it: the retry button shows.
    [Fact]
    public void HeroPrototypeFightsUsesASkillAndDies()
    {
        Game.Start("Test");
        Game.Unpaced(() =>
        {
            // The limits are generous because the fight plays out in real time.
            Assert.True(Game.Until(() => Game.Screen().Contains("UI Root/UIfor3DPannel/rDamageFont(Clone): "), 10f));
            Assert.True(Game.Until(() => GameObject.Find("Monster1") == null, 15f));
            Game.Run("key Q", "wait 0.5");
            // After Q the skill icon shows a fill, which is the cooldown running.
            Assert.Contains("UI Root/Skill1 [skill01] fill ", Game.Screen());
            Assert.True(Game.Until(() => GameObject.Find("RetryBtn") != null, 40f));
            // A fill of 0.00 on the HP bar means the hero is dead.
            Assert.Contains("UI Root/HeroHPBar [hp_bar] fill 0.00", Game.Screen());
            Assert.Empty(Engine.Errors);
        });
    }

    // The Mecanim hero holds its weapon and shield, moves by an arrow key, to a picked point and by the joystick,
    // and a picked enemy is chased and hit on the attack clips' events until it dies.
    [Fact]
    public void MecanimHeroMovesAndHitsThePickedEnemy()
    {
        Game.Start("Scripts");
        Game.Unpaced(() =>
        {
            Transform hero = GameObject.Find("Hero").transform;
            Assert.NotNull(GameObject.Find("Hero/WeaponR/Sword(Clone)"));
            Assert.NotNull(GameObject.Find("Hero/WeaponL/Shield(Clone)"));
            Game.Run("key RightArrow", "wait 0.5");
            // Checked to one decimal place: half a second of the right arrow brings the hero to x
            // = 2.
            Assert.Equal(2f, hero.position.x, 1);
            Game.Run("mouse 3 2 down", "wait 0.2", "mouse 3 2 up", "wait 0.5");
            // The point picked at (3, 2) is reached within 0.1, at z = -10.
            Assert.True(Vector3.Distance(hero.position, new Vector3(3, 2, -10)) < 0.1f);
            // Dragging the joystick 40 leftward carries the hero past x = -1.
            Game.Run("mouse 100 100 down", "mouse 60 100 move", "wait 0.5", "mouse 60 100 up", "wait 0.5");
            Assert.True(hero.position.x < -1f);
            Game.Run("mouse 8 0 down", "wait 0.1", "mouse 8 0 up", "wait 3");
            // The click at (8, 0) picks Enemy1. Only it is hit, and Enemy2 keeps its full 1000.
            Assert.True(GameObject.Find("Enemy1").GetComponent<yUnitAttribute>().HP < 1000f);
            Assert.Equal(1000f, GameObject.Find("Enemy2").GetComponent<yUnitAttribute>().HP);
            // Killed, it lies as a corpse with no HP bar and is no longer a target.
            Assert.True(Game.Until(() => GameObject.Find("Enemy1HP") == null, 90f));
            Game.Run("wait 1");
            Assert.Equal(LayerMask.NameToLayer("EnemyCorpse"), GameObject.Find("Enemy1").layer);
            Assert.Null(GameObject.Find("Hero").GetComponent<yRangeSystem>().GetTarget());
            Assert.Empty(Engine.Errors);
        });
    }

    // yPlayMain's PhotonConnect reaches a room of its own, where its GamePlayer sends the Google id; the second
    // player's GamePlayer sends its own, which becomes the enemy's, and with two players the duel gets the enemy deck.
    [Fact]
    public void PhotonDuelJoinsARoomAndTradesGoogleIds()
    {
        Game.Start("Battle");
        try
        {
            DB.Instance.USER.UserGoogleId = "alice";
            Game.Run("call yPlayMain.PhotonConnect", "wait 0.5");
            // The label logs each step of the connection in order and must match character for
            // character.
            Assert.Contains("PlayMain/LabelTest: /Robby/CreateRoom/JoinRoom/CraetePlayer/SendID", Game.Screen());
            // The first send carries IsGetID false. The other player's reply carries true.
            Assert.Contains("{\"IsGetID\":false,\"PlayerID\":\"alice\"}", PhotonNetwork.Sent);
            PhotonNetwork.TestOtherPlayer("{\"IsGetID\":true,\"PlayerID\":\"bob\"}");
            Engine.RunFrame();
            Assert.Equal("bob", DB.Instance.USER.EnemyGoogleId);
            Assert.Equal(yPlayMain.PLAYSTATE.GETENEMYDECK, Game.Find<yPlayMain>().MyState);
        }
        finally
        {
            // The connection is closed even when an assert fails, so no later test starts
            // connected.
            PhotonNetwork.Disconnect();
        }
    }
}
