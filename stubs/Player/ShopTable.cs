// Stand-in for the Unity player: the Shop and Treasure tabs' part of the "Mainmenu" scene and the prefabs they load.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class ShopTable
    {
        public static readonly SceneObject[] Objects =
        {
            // Shop: gold and boxes for diamonds, diamonds and starter packs through the store (its buttons call
            // ShopSettingMenu.StartBuy*); a sold starter pack's overlay starts hidden.
            new SceneObject("ShopGoldGoods", "ShopGoldGoods") { Parent = "Shop" },
            new SceneObject("ShopBoxGoods", "ShopBoxGoods") { Parent = "Shop" },
            Gold(1000), Gold(10000), Gold(30000), Gold(100000),
            Box("Normal"), Box("Rare"), Box("Unique"), Box("Artifact"),
            new SceneObject("ShopSetting", "ShopSettingMenu") { Parent = "Shop" },
            new SceneObject("SoldOutImgObjStarterA") { Parent = "ShopSetting", Active = false },
            new SceneObject("SoldOutImgObjStarterB") { Parent = "ShopSetting", Active = false },
            new SceneObject("SoldOutImgObjStarterC") { Parent = "ShopSetting", Active = false },
            // Treasure: the treasure points, the four reward boxes and their open buttons, the reward popup.
            new SceneObject("InventorySetting", "InventorySettingMenu") { Parent = "Treasure" },
            new SceneObject("RewardBoxGrid", "UIGrid") { Parent = "Treasure" },
            new SceneObject("RewardBoxOpen1", "RewardBoxOpen") { Parent = "Treasure" },
            new SceneObject("RewardBoxOpen2", "RewardBoxOpen") { Parent = "Treasure" },
            new SceneObject("RewardBoxOpen3", "RewardBoxOpen") { Parent = "Treasure" },
            new SceneObject("RewardBoxOpen4", "RewardBoxOpen") { Parent = "Treasure" },
            new SceneObject("PopupGetRewardBox", "PopupGetRewardBox") { Parent = "Treasure", Active = false },
            new SceneObject("RewardBoxSetting", "RewardBoxSettingMenu") { Parent = "Treasure", Values = { ["RewardBoxBtn"] = "RewardBoxOpen1, RewardBoxOpen2, RewardBoxOpen3, RewardBoxOpen4" } },
        };

        static SceneObject Gold(int amount)
        {
            return new SceneObject("ShopGold" + amount, "ShopGold") { Parent = "Shop", Values = { ["ShopGoldAmount"] = amount.ToString(), ["ShopGoldGoodsMng"] = "ShopGoldGoods" } };
        }

        static SceneObject Box(string grade)
        {
            return new SceneObject("ShopBox" + grade, "ShopBox") { Parent = "Shop", Values = { ["StringShopBoxGrade"] = grade, ["ShopBoxGoodsMng"] = "ShopBoxGoods" } };
        }

        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>();

        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>
        {
            // A box of the Treasure tab. The prefab file holds no scene references (RewardBoxSettingMenu and Start set
            // them): its game-component fields point at an inactive child, so that no placeholder of them wakes.
            ["UI/RewardBoxIcon"] = new[]
            {
                new SceneObject("RewardBoxIcon", "RewardBoxIcon") { Values = { ["User"] = "Unset", ["Awsddb"] = "Unset", ["waveMenuObj"] = "Unset", ["InventoryMenu"] = "Unset", ["LabelRewardBoxGrade"] = "LabelRewardBoxGrade" } },
                new SceneObject("Unset") { Active = false },
                // Its grade label reads "Normal" unless the code writes another grade.
                new SceneObject("LabelRewardBoxGrade", "UILabel") { Values = { ["text"] = "Normal" } },
            },
        };
    }
}
