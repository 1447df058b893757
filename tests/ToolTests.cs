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
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void StoreSellsWeaponsForBootyRefusesWhatTheRulesForbidAndEquipsOnClose()
    {
        Game.LoadBundles();
        Game.Start("Dradetix");
        yUnitAttribute hero = GameObject.Find("Hero").GetComponent<yUnitAttribute>();
        Game.Run("call yPlayerInventory.OpenStore", "wait 0.5", "tap Rune Blade", "call yStoreContentsViewer.OnAction");
        Assert.Contains("Store/MyGoodsGrid/Dragon Fang/MyLabel: Dragon Fang", Game.Screen());
        Assert.Contains("UI Root/InventoryBootyCount: 100", Game.Screen());
        Assert.Contains("Not enough booty", Output("tap Dragon Fang", "call yStoreContentsViewer.OnAction"));

        hero.Booty = 5000;
        Assert.Contains("unique of same type", Output("tap MyGoodsGrid/Rune Blade", "call yStoreContentsViewer.OnAction"));
        Assert.Contains("have a artifact", Output("tap Dragon Fang", "call yStoreContentsViewer.OnAction", "call yStoreContentsViewer.OnAction"));
        Game.Run("tap Iron Sword", "call yStoreContentsViewer.OnAction", "tap MyInventoryGrid/Rune Blade");
        Assert.Contains("Viewer/Price/MyPrice: 250", Game.Screen());
        Game.Run("call yStoreContentsViewer.OnAction");
        Assert.Equal(5000 - 2000 - 100 + 250, hero.Booty);
        Assert.DoesNotContain("MyInventoryGrid/Rune Blade", Game.Screen());

        Game.Run("call yStore.CloseStore", "wait 1");
        Assert.Equal(10f + 100f * 0.25f, hero.EqAP);
        Assert.Null(GameObject.Find("Store"));
        Game.NoErrors();
    }
}
