// Stand-in for the Unity player: the scenes of the item store, the small scene scripts, the layout fitters and the
// table tools (scenes the code never names, each named after its folder) and the prefabs they load.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class ToolTable
    {
        public static readonly Dictionary<string, SceneObject[]> Scenes = new Dictionary<string, SceneObject[]>
        {
            // The item store (yStore's folder): the battle's yPlayMain holds the hero unit and the booty label (both
            // disabled: no battle runs here); the store panel closes itself when it wakes.
            ["Dradetix"] = new[]
            {
                new SceneObject("Database", "DB", "UserInfo", "AWSDynamoDB", "yGametime"),
                new SceneObject("MngNetwork", "jAssetBundleMng"),
                new SceneObject("Main Camera", "Camera"),
                new SceneObject("UI Root", "UIRoot"),
                new SceneObject("Camera", "Camera") { Parent = "UI Root" },
                new SceneObject("Numbers") { Parent = "UI Root" },
                new SceneObject("InventoryBootyCount", "UILabel") { Parent = "UI Root" },
                new SceneObject("Timmer", "yTimmer") { Parent = "UI Root" },
                new SceneObject("Hero", "yUnitAttribute", "yUnitCtrl") { Values = { ["yUnitCtrl.enabled"] = "False", ["Booty"] = "600", ["AP"] = "100", ["DP"] = "50", ["SP"] = "2" } },
                new SceneObject("PlayMain", "yPlayMain") { Values = { ["yPlayMain.enabled"] = "False" } },
                new SceneObject("PlayerInventory", "yPlayerInventory") { Values = { ["Store"] = "Store" } },
                new SceneObject("Store", "UIPanel", "yStore") { Parent = "UI Root" },
                new SceneObject("MyGoodsGrid", "UIGrid") { Parent = "Store" },
                new SceneObject("MyInventoryGrid", "UIGrid") { Parent = "Store" },
                new SceneObject("ItemIconBase", "yStoreitem") { Parent = "Store" },
                new SceneObject("Viewer", "yStoreContentsViewer") { Parent = "Store" },
                new SceneObject("Price", "yStorepriceviewer") { Parent = "Viewer" },
            },
        };

        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>();
    }
}
