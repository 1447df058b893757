/*
 * These tests exercise small tool and sample scenes: an item store, an obstacle fader with a mover
 * and a walker, render-queue settings, an asset-bundle probe, layout fitters, table save/load
 * tools and a top-menu tab bar. Output captures whatever the commands print by swapping
 * Console.Out during Game.Run. Tests that touch files on disk (the bundle probe file and the
 * shipped XML tables) delete or restore them in finally blocks, so a failing assertion leaves no
 * changed files behind.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ToolTests
{
    // What the commands print (Debug.Log) while they run.
    static string Output(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Game.Run(commands);
        }
        finally
        {
            // The console is restored in finally, so a command that throws cannot leave later
            // output captured.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void StoreSellsWeaponsForBootyRefusesWhatTheRulesForbidAndEquipsOnClose()
    {
        Game.LoadBundles();
        Game.Start("UI");
        yUnitAttribute hero = GameObject.Find("Hero").GetComponent<yUnitAttribute>();
        // The hero starts with 100 booty, which is not enough to buy Dragon Fang.
        Game.Run("call yPlayerInventory.OpenStore", "wait 0.5", "tap Rune Blade", "call yStoreContentsViewer.OnAction");
        Assert.Contains("Store/MyGoodsGrid/Dragon Fang/MyLabel: Dragon Fang", Game.Screen());
        Assert.Contains("UI Root/InventoryBootyCount: 100", Game.Screen());
        Assert.Contains("Not enough booty", Output("tap Dragon Fang", "call yStoreContentsViewer.OnAction"));

        hero.Booty = 5000;
        // With 5000 booty, a second Rune Blade is refused as a unique of the same type. A second
        // artifact after Dragon Fang is refused with "have a artifact".
        Assert.Contains("unique of same type", Output("tap MyGoodsGrid/Rune Blade", "call yStoreContentsViewer.OnAction"));
        Assert.Contains("have a artifact", Output("tap Dragon Fang", "call yStoreContentsViewer.OnAction", "call yStoreContentsViewer.OnAction"));
        Game.Run("tap Iron Sword", "call yStoreContentsViewer.OnAction", "tap MyInventoryGrid/Rune Blade");
        Assert.Contains("Viewer/Price/MyPrice: 250", Game.Screen());
        Game.Run("call yStoreContentsViewer.OnAction");
        // The expected balance is the 5000 set above, minus the 2000 and 100 spent, plus the 250
        // shown as Rune Blade's price when it is sold.
        Assert.Equal(5000 - 2000 - 100 + 250, hero.Booty);
        Assert.DoesNotContain("MyInventoryGrid/Rune Blade", Game.Screen());

        Game.Run("call yStore.CloseStore", "wait 1");
        // Closing the store must equip the bought items: 10 + 100 × 0.25 = 35 attack.
        Assert.Equal(10f + 100f * 0.25f, hero.EqAP);
        Assert.Null(GameObject.Find("Store"));
        Game.NoErrors();
    }

    [Fact]
    public void SmallScenesWalkOnF1FadeTheObstacleInTheWayMoveToAndFroRaiseRenderQueuesAndProbeForTheBundle()
    {
        // The bundle file is deleted before the scene starts, so the probe first reports failure.
        // It is deleted again in finally.
        string bundle = Path.Combine(Application.persistentDataPath, "CharacterInfo.android.unity3d");
        File.Delete(bundle);
        Game.Start("Assembly-CSharp");
        try
        {
            Game.Unpaced(() =>
            {
                Material obstacle = GameObject.Find("Obstacle").GetComponent<MeshRenderer>().material;
                Transform mover = GameObject.Find("Mover").transform;
                Game.Run("wait 0.7");
                // At 0.7 s the obstacle in the way must be faded to an alpha between 0.29 and 0.4.
                // One second later it must be back to fully opaque.
                Assert.InRange(obstacle.color.a, 0.29f, 0.4f);
                Game.Run("wait 1");
                Assert.Equal(1f, obstacle.color.a, 3);
                // The mover must reach past x 3.9 and then come back below 0.1.
                Assert.True(Game.Until(() => mover.position.x > 3.9f) && Game.Until(() => mover.position.x < 0.1f));

                // F1 must start the walker, which prints "Reached path" and ends at x 6 in its
                // idle state.
                Assert.Contains("Reached path", Output("key F1", "wait 2.5"));
                Assert.Equal(6f, GameObject.Find("Walker").transform.position.x, 0);
                Assert.Equal("idle", GameObject.Find("Walker").GetComponentInChildren<Animator>().State);

                // In each pair, the first renderer is expected at queue 3000 and the second raised
                // to 3001.
                Assert.Equal(new[] { 3000, 3001, 3000, 3001 }, Array.ConvertAll(new[] { "Mesh1", "Mesh2", "Particle1", "Particle2" }, n => GameObject.Find(n).GetComponent<Renderer>().materials[0].renderQueue));

                Test probe = Game.Find<Test>();
                // strResult is private, so it is read by reflection.
                var result = typeof(Test).GetField("strResult", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                Assert.Equal("Failed Find AssetBundle", result.GetValue(probe));
                // Only the file's existence is probed; an empty file is enough for the probe to
                // find it.
                File.WriteAllText(bundle, "");
                Game.Run("tap ProbeButton");
                Assert.Equal("Find AssetBundle", result.GetValue(probe));
                Game.NoErrors();
            });
        }
        finally
        {
            File.Delete(bundle);
        }
    }

    [Fact]
    public void LayoutFittersSizeWhatTheyNameFromTheWindow()
    {
        Game.Start("Script");
        Func<string, UIWidget> widget = n => GameObject.Find(n).GetComponent<UIWidget>();
        // Background's 1920 × 1080 size shows the window these fitters size from. The list clip
        // offset of 850 is half of ListBar's width of 1700.
        Assert.Equal(new Vector4(0f, 0f, 1920f, 980f), GameObject.Find("ClipPanel").GetComponent<UIPanel>().baseClipRegion);
        Assert.Equal(1920, widget("Banner").width);
        Assert.Equal(150f, GameObject.Find("Marker").transform.localPosition.x);
        UIPanel list = GameObject.Find("ListPanel").GetComponent<UIPanel>();
        Assert.Equal(new Vector4(0f, 0f, 1690f, 720f), list.baseClipRegion);
        Assert.Equal(850f, list.clipOffset.x);
        Assert.Equal(1700, widget("ListBar").width);
        Assert.Equal(new[] { 1920, 1920 }, new[] { widget("Title").width, widget("TitleBack").width });
        Assert.Equal(new[] { 1920, 1080 }, new[] { widget("Background").width, widget("Background").height });
        Assert.Equal(new Vector3(1920f, 1080f, 1f), GameObject.Find("Background").GetComponent<BoxCollider>().size);
        UIGrid pages = GameObject.Find("Pages").GetComponent<UIGrid>(), slots = GameObject.Find("Slots").GetComponent<UIGrid>();
        Assert.Equal(new[] { 1920f, 1080f }, new[] { pages.cellWidth, pages.cellHeight });
        Assert.Equal(9, slots.maxPerLine);
        Assert.Equal(-898f, slots.transform.localPosition.x);
        Game.NoErrors();
    }

    [Fact]
    public void TableToolsSaveTheirTablesAndLoadThemBack()
    {
        // Every shipped table's bytes are copied before the tools run, so the finally block can
        // write them back after the saves below.
        string[] tables = Directory.GetFiles(Path.Combine(Application.dataPath, "Resources", "XMLTestData"));
        byte[][] shipped = Array.ConvertAll(tables, File.ReadAllBytes);
        Game.Start("TestScripts");
        try
        {
            yUnitDataMachine units = Game.Find<yUnitDataMachine>();
            Game.Run("call yUnitDataMachine.LoadData", "call yUnitDataMachine.CalculateUnitStatPerLevel", "call yUnitDataMachine.SaveData", "call yUnitDataMachine.LoadData");
            // The stat pass raises unit 2's HP by 2% twice: 180 × 1.02 × 1.02 ≈ 183.67.
            Assert.Equal(180f * 1.02f * 1.02f, units.UnitDataList[2].HP, 2);

            jPvpRewardData pvp = Game.Find<jPvpRewardData>();
            Game.Run("call jPvpRewardData.LoadData");
            pvp.Reward[0].RewardItem = 1234;
            Game.Run("call jPvpRewardData.SaveData");
            Assert.Equal(1234, pvp.Reward[0].RewardItem);

            yDungeonData dungeon = Game.Find<yDungeonData>();
            dungeon.Stage = yDungeonData.DUNGEONSTAGE.STAGE2;
            Game.Run("call yDungeonData.LoadData");
            dungeon.Reward[0].RewardItem = 777;
            Game.Run("call yDungeonData.SaveData");
            Assert.Equal(777, dungeon.Reward[0].RewardItem);

            dungeon.Stage = yDungeonData.DUNGEONSTAGE.STAGE1;
            // Regenerating the stage 1 wave table must give deck slot 9 monster 5110005 and reward
            // 1 item 25. The endless generator must give a 10-wave deck.
            Game.Run("call CreateData.CreateDungeonWaveXML", "call yDungeonData.LoadData");
            Assert.Equal(5110005, dungeon.Deck[9].Monster.MonsterCode);
            Assert.Equal(25, dungeon.Reward[1].RewardItem);
            dungeon.BattleMode = BATTLEMODE.ENDLESS;
            Game.Run("call CreateData.CreateInfinityWaveWaveMXL", "call yDungeonData.LoadData");
            Assert.Equal(10, dungeon.Deck.Count);

            yTestUserData user = Game.Find<yTestUserData>();
            Game.Run("call yTestUserData.SetData");
            user.Deck[0].Monster.MonsterCode = (int)UNITCODE.ACHER;
            Game.Run("call yTestUserData.SaveData", "call yTestUserData.SetData");
            Assert.Equal((int)UNITCODE.ACHER, user.Deck[0].Monster.MonsterCode);
            // The test user's deck must be saved under its PlayerPrefs key, which is written to
            // PlayerPrefs.txt.
            Assert.Contains("BATTLEKING_TEST_USER_DECK_DATA", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
            Game.NoErrors();
        }
        finally
        {
            for (int i = 0; i < tables.Length; i++)
                File.WriteAllBytes(tables[i], shipped[i]);
        }
    }

    [Fact]
    public void TopMenuTabSelectsItsMenuAndTints()
    {
        Game.Start("Game");
        // The Treasure tab must switch the top icon to the treasure sprite. The Battle tab must
        // set the BATTLE menu, store index 2 and switch the icon to the soul-stone sprite.
        Game.Run("tap TreasureTab");
        Assert.Contains("UI Root/TopMenu/SpriteSAT [ui_icon_treasure]", Game.Screen());
        Game.Run("tap BattleTab", "wait 0.1");
        Assert.Equal(NOWMENU.BATTLE, DB.Instance.USER.UserNowNemu);
        Assert.Equal(2, PlayerPrefs.GetInt("GK_LAST_MENU_INDEX"));
        Assert.Contains("UI Root/TopMenu/SpriteSAT [ui_icon_soulstone]", Game.Screen());
        Game.Run("call yTopmenuCtrl.OnSelect");
        // OnSelect must tint the selected tab's back sprite green.
        Assert.Equal(Color.green, GameObject.Find("BattleTabBack").GetComponent<UISprite>().color);
        Game.NoErrors();
    }
}
