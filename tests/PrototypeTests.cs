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
        Engine.Paced = false;
        try
        {
            Assert.True(Game.Until(() => Game.Screen().Contains("UI Root/UIfor3DPannel/rDamageFont(Clone): "), 10f));
            Assert.True(Game.Until(() => GameObject.Find("Monster1") == null, 15f));
            Game.Run("key Q", "wait 0.5");
            Assert.Contains("UI Root/Skill1 [skill01] fill ", Game.Screen());
            Assert.True(Game.Until(() => GameObject.Find("RetryBtn") != null, 40f));
            Assert.Contains("UI Root/HeroHPBar [hp_bar] fill 0.00", Game.Screen());
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            Engine.Paced = true;
        }
    }
}
