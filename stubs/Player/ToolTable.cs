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
            ["UI"] = new[]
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
                new SceneObject("PlayMain", "yPlayMain") { Placeholder = false, Values = { ["yPlayMain.enabled"] = "False", ["Hero"] = "Hero",
                    ["InventoryBootyCount"] = "InventoryBootyCount" } },
                new SceneObject("PlayerInventory", "yPlayerInventory") { Values = { ["Store"] = "Store" } },
                new SceneObject("Store", "UIPanel", "yStore") { Parent = "UI Root" },
                new SceneObject("MyGoodsGrid", "UIGrid") { Parent = "Store" },
                new SceneObject("MyInventoryGrid", "UIGrid") { Parent = "Store" },
                new SceneObject("ItemIconBase", "yStoreitem") { Parent = "Store" },
                new SceneObject("Viewer", "yStoreContentsViewer") { Parent = "Store" },
                new SceneObject("Price", "yStorepriceviewer") { Parent = "Viewer" },
            },
            // The small scene scripts (the folder of yVisibleTest and Test). F1 walks Walker to Goal; yObjectMoveUpDown
            // carries Mover to and fro, so that yVisibleTest, looking from Eye at it, finds the obstacle between them
            // and clear of them in turn; ProbeButton's EventDelegate probes again for the bundle file.
            ["Assembly-CSharp"] = new[]
            {
                new SceneObject("Walker", "Seeker", "yAstarMoveTest") { Values = { ["Target"] = "Goal" } },
                new SceneObject("Goal") { Position = new Vector3(6f, 0f, 0f) },
                new SceneObject("Eye") { Position = new Vector3(0f, 0f, -10f) },
                new SceneObject("Mover", "yObjectMoveUpDown") { Position = new Vector3(0f, 0f, 5f), Values = { ["MyTransform"] = "Mover", ["MoveVector"] = "1 0 0", ["MaxDist"] = "4" } },
                new SceneObject("Obstacle", "yObstacle", "SphereCollider", "MeshRenderer") { Layer = "Obstacle" },
                new SceneObject("Visibility", "yVisibleTest") { Values = { ["TargetA"] = "Mover", ["TargetB"] = "Eye", ["Target"] = "Obstacle" } },
                new SceneObject("Effect", "yRendQueModify"),
                new SceneObject("Mesh1", "MeshRenderer") { Parent = "Effect" },
                new SceneObject("Mesh2", "MeshRenderer") { Parent = "Effect" },
                new SceneObject("Particles", "RendQueModifyParticle"),
                new SceneObject("Particle1", "ParticleRenderer") { Parent = "Particles" },
                new SceneObject("Particle2", "ParticleRenderer") { Parent = "Particles" },
                new SceneObject("Probe", "Test"),
                new SceneObject("ProbeButton", "yTouchAction") { Values = { ["Event"] = "Probe.FindAssetBundle" } },
            },
            // The layout fitters (all under Assets/Script), on a 1920x1080 UI root: each sizes what it names from
            // the window's size when it wakes or starts.
            ["Script"] = new[]
            {
                new SceneObject("UI Root", "UIRoot") { Values = { ["manualHeight"] = "1080" } },
                new SceneObject("ClipPanel", "UIPanel", "yFixSizeForPanel") { Parent = "UI Root", Values = { ["MyPanel"] = "ClipPanel", ["ExcludeHeight"] = "100" } },
                new SceneObject("Banner", "UISprite", "yFixSizeForScreen") { Parent = "ClipPanel", Values = { ["MySprite"] = "Banner", ["MyPanel"] = "ClipPanel" } },
                new SceneObject("Marker", "yFixPosForScreen") { Parent = "ClipPanel", Position = new Vector3(100f, 0f, 0f), Values = { ["MyPanel"] = "ClipPanel", ["StaticWidth"] = "1280" } },
                new SceneObject("Leader", "UISprite") { Parent = "UI Root", Values = { ["width"] = "200" } },
                new SceneObject("ListPanel", "UIPanel", "yFreeSizingPanel") { Parent = "UI Root", Values = { ["LeaderSprite"] = "Leader", ["Gap"] = "10", ["Boarder"] = "5" } },
                new SceneObject("ListBar", "UISprite", "yModifySpriteSize") { Parent = "UI Root", Values = { ["LeaderSprite"] = "Leader", ["Gap"] = "10" } },
                new SceneObject("Title", "UILabel") { Parent = "UI Root" },
                new SceneObject("TitleBack", "UISprite") { Parent = "UI Root" },
                new SceneObject("TitleSizer", "ySizingForUI") { Parent = "UI Root", Values = { ["Labelist"] = "Title", ["Spritelist"] = "TitleBack" } },
                new SceneObject("Background", "UISprite", "BoxCollider", "ySizingbypanel", "yFixColliderByPanel") { Parent = "UI Root", Values = { ["MyPanel"] = "ClipPanel" } },
                new SceneObject("Pages", "UIGrid", "yFixGridByScreen") { Parent = "UI Root", Values = { ["MyPanel"] = "ClipPanel" } },
                new SceneObject("Slots", "UIGrid", "yFixGridByPanelSize") { Parent = "UI Root" },
            },
            // The table tools (yDungeonData's folder) that a custom inspector drove: `call` runs their buttons.
            ["TestScripts"] = new[]
            {
                new SceneObject("Tools", "CreateData", "jPvpRewardData", "yUnitDataMachine", "yDungeonData", "yTestUserData"),
            },
            // yTopmenuCtrl's tabs (its folder GameData/Game) under the top menu that they select for; a tap on a tab
            // runs its Selected (yTouchAction). The dungeon menu is closed.
            ["Game"] = new[]
            {
                new SceneObject("Database", "DB", "UserInfo", "AWSDynamoDB", "yGametime"),
                new SceneObject("UI Root", "UIRoot"),
                new SceneObject("Camera", "Camera", "AudioSource") { Parent = "UI Root" },
                new SceneObject("DungeonMenu") { Parent = "UI Root", Active = false },
                new SceneObject("TopMenu", "yTopmenuPostion") { Parent = "UI Root" },
                new SceneObject("BattleTab", "yTopmenuCtrl", "yTouchAction") { Parent = "TopMenu", Values = { ["index"] = "2", ["MyManager"] = "TopMenu", ["Event"] = "BattleTab.Selected" } },
                new SceneObject("BattleTabBack", "UISprite") { Parent = "BattleTab" },
                new SceneObject("TreasureTab", "yTopmenuCtrl", "yTouchAction") { Parent = "TopMenu", Values = { ["index"] = "4", ["MyManager"] = "TopMenu", ["Event"] = "TreasureTab.Selected" } },
                new SceneObject("TreasureTabBack", "UISprite") { Parent = "TreasureTab" },
            },
        };

        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>();
    }
}
