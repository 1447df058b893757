// Stand-in for the Unity player: the main menu's part of the "Mainmenu" scene (the top bar, the panel, the Heroes
// tab's decks, the popups) and the prefabs it loads.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
    public static class MenuTable
    {
        public static readonly SceneObject[] Objects = new[]
        {
            new SceneObject("Database", "DB", "UserInfo", "AWSDynamoDB", "yGametime"),
            new SceneObject("UI Root", "UIRoot", "yUIRootModify"),
            new SceneObject("Camera", "Camera", "AudioSource") { Parent = "UI Root" },
            new SceneObject("MenuPanel", "UIPanel", "yPanelCtrl", "UIScrollView") { Parent = "UI Root", Values = { ["MaxMenuCount"] = "5" } },
            // The five pages of the sliding panel, one screen width apart; each tab's menus hang under its page.
            new SceneObject("Shop") { Parent = "MenuPanel" },
            new SceneObject("Heroes") { Parent = "MenuPanel", Position = new Vector3(1280f, 0f, 0f) },
            new SceneObject("Battle") { Parent = "MenuPanel", Position = new Vector3(2560f, 0f, 0f) },
            new SceneObject("Dungeon") { Parent = "MenuPanel", Position = new Vector3(3840f, 0f, 0f) },
            new SceneObject("Treasure") { Parent = "MenuPanel", Position = new Vector3(5120f, 0f, 0f) },
            // The top bar: the five tabs, the currencies, the nickname or cost, and the back key.
            new SceneObject("TopMenu", "yTopmenuPostion") { Parent = "UI Root", Values = { ["MainPanel"] = "MenuPanel", ["MyMenus"] = "BtnShop, BtnHeroes, BtnBattle, BtnDungeon, BtnTreasure" } },
            Tab("BtnShop", 0, "ui_btn_M_shop"),
            Tab("BtnHeroes", 1, "ui_btn_M_heroes"),
            Tab("BtnBattle", 2, "ui_btn_M_battle"),
            Tab("BtnDungeon", 3, "ui_btn_M_dungeon"),
            Tab("BtnTreasure", 4, "ui_btn_M_treasure"),
            new SceneObject("LabelGold", "UILabel") { Parent = "TopMenu" },
            new SceneObject("LabelDiamond", "UILabel") { Parent = "TopMenu" },
            new SceneObject("LabelSoulStone", "UILabel") { Parent = "TopMenu" },
            new SceneObject("SpriteSAT", "UISprite") { Parent = "TopMenu" },
            new SceneObject("LabelSAT", "UILabel") { Parent = "TopMenu" },
            new SceneObject("SpriteIAC", "UISprite") { Parent = "TopMenu" },
            new SceneObject("LabelIAC", "UILabel") { Parent = "TopMenu" },
            // The swipe area over the whole screen, behind the pages (what lies in front of it takes a touch first): a drag
            // moves the panel, the release snaps it to a page.
            new SceneObject("ScrollSnap", "yScrollSnapMove", "BoxCollider", "UIDragScrollView") { Parent = "UI Root", Layer = "UI", Position = new Vector3(0f, 0f, 1000f),
                Values = { ["MyMainPanel"] = "MenuPanel", ["size"] = "1280 720 1", ["scrollView"] = "MenuPanel" } },
            // The Heroes tab: the deck's ten sockets, the rest units, the sub menu and the unit panels.
            new SceneObject("WaveSetting", "yWaveSettingMenu") { Parent = "Heroes", Values = {
                ["UnitSocetList"] = string.Join(",", Enumerable.Range(0, 10).Select(i => "Socet" + i)), ["InputObj"] = "IconSubMenu", ["SpriteMenuBtn"] = "BtnHeroes" } },
            new SceneObject("WaveContentsToDrag", "UIPanel") { Parent = "WaveSetting" },
        }.Concat(Enumerable.Range(0, 10).SelectMany(i => new[]
        {
            new SceneObject("Socet" + i, "UnitSocat") { Parent = "WaveContentsToDrag", Values = { ["SocetNum"] = i.ToString(), ["BtnSocet"] = "BtnSocet" + i } },
            new SceneObject("BtnSocet" + i, "UISprite") { Parent = "Socet" + i, Active = false, Values = { ["spriteName"] = "ui_socket_blank" } },
        })).Concat(new[]
        {
            // The sub menu's icon is the one tapped (none at first); only its buttons are in the scene.
            new SceneObject("IconSubMenu", "yIconSubMenu") { Parent = "WaveSetting", Active = false, Placeholder = false },
            new SceneObject("BtnInfo", "UILabel") { Parent = "IconSubMenu", Values = { ["text"] = "Info" } },
            new SceneObject("MoveBtn", "UILabel") { Parent = "IconSubMenu", Values = { ["text"] = "Move" } },
            new SceneObject("ActionBtn", "UILabel") { Parent = "IconSubMenu", Values = { ["text"] = "Remove" } },
            new SceneObject("RestIconScroll") { Parent = "WaveSetting" },
            new SceneObject("UnitInventoryGrid", "UIGrid") { Parent = "RestIconScroll", Values = { ["maxPerLine"] = "5" } },
            new SceneObject("SelectUseMonster", "SelectUseMonster") { Parent = "WaveSetting", Active = false },
            new SceneObject("SelectUseIcon", "SelectUseIcon") { Parent = "SelectUseMonster" },
            new SceneObject("SelectTimer", "SelectTimer") { Parent = "WaveSetting", Active = false },
            new SceneObject("PopupMonsterInfo", "PopupMonsterInfo") { Parent = "WaveSetting", Active = false },
            new SceneObject("BtnHeroBook", "UIButtonActivate") { Parent = "WaveSetting", Values = { ["target"] = "PopupHeroBook" } },
            // The popups, closed.
            new SceneObject("PopupHeroBook", "PopupHeroBook") { Parent = "UI Root", Active = false },
            new SceneObject("BookHeroGrid", "UIGrid") { Parent = "PopupHeroBook", Values = { ["maxPerLine"] = "5" } },
            new SceneObject("BookHeroInfo", "BookHeroInfo") { Parent = "PopupHeroBook", Active = false },
            new SceneObject("MenuOption", "MenuOption") { Parent = "UI Root", Active = false },
            new SceneObject("PopupTutorial", "PopupTutorial") { Parent = "UI Root", Active = false },
            new SceneObject("PopupExit") { Parent = "UI Root", Active = false },
            new SceneObject("LabelExit", "UILabel") { Parent = "PopupExit", Values = { ["text"] = "Quit Battle King?" } },
            new SceneObject("LoadingContents", "LoadingContents") { Parent = "UI Root", Values = { ["LoadingObj"] = "Loading" } },
            new SceneObject("Loading", "UILabel") { Parent = "LoadingContents", Values = { ["text"] = "Loading..." } },
            // The guided tutorial of a new user: its steps in order, the speech bubble, the pointer and the focus box.
            new SceneObject("TutorialMenu", "yTutorialManager") { Parent = "UI Root", Values = { ["Type"] = "Menu", ["BG"] = "TutorialBG" } },
            new SceneObject("TutorialBG", "UISprite", "BoxCollider") { Parent = "TutorialMenu" },
            new SceneObject("TutorialContents", "yTutorialContents") { Parent = "TutorialMenu", Values = { ["MyLabel"] = "TutorialLabel" } },
            new SceneObject("TutorialLabel", "UILabel", "UILocalize") { Parent = "TutorialContents" },
            new SceneObject("ShowTouchTarget", "UISprite") { Parent = "TutorialMenu", Active = false, Values = { ["spriteName"] = "tutorial_finger" } },
            new SceneObject("FocusBox", "yFocusbox") { Parent = "TutorialMenu", Active = false },
            Step(1, "NoTarget"),
            Step(2, "BtnHeroes"),
            Step(3, "NoTarget"),
            Step(4, "BtnBattle"),
        }).ToArray();

        static SceneObject Tab(string name, int index, string sprite)
        {
            return new SceneObject(name, "BtnMenu", "UISprite") { Parent = "TopMenu", Values = { ["Idx"] = index.ToString(), ["SpriteMenuBtn"] = name, ["spriteName"] = sprite } };
        }

        // A step that points at no button names no object ("NoTarget"), so that its Target is found empty.
        static SceneObject Step(int number, string target)
        {
            return new SceneObject("TutorialStep" + number, "yTutorial") { Parent = "TutorialMenu", Values = { ["Content"] = "Tutorial_Menu_" + number, ["TargetName"] = target, ["Save"] = (target != "NoTarget").ToString() } };
        }

        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
        {
            ["yTutorialContents.Soundlist"] = 2,
        };

        public static readonly Dictionary<string, SceneObject[]> Prefabs = new Dictionary<string, SceneObject[]>
        {
            // A unit card, in the menu and in battle: its labels and sprites, the name localized, the marks hidden; the menu it
            // belongs to is the scene's (the menu sets it, a battle has none).
            ["UI/UnitIcon"] = new[]
            {
                new SceneObject("UnitIcon", "yUnitIcon", "BoxCollider") { Placeholder = false, Values = {
                    ["MyManager"] = "WaveSetting", ["User"] = "Database", ["MyIcon"] = "MyIcon", ["MyGrade"] = "MyGrade", ["MyBg"] = "MyBg",
                    ["MyCooltime"] = "MyCooltime", ["MyNameLabel"] = "MyNameLabel", ["MyLevelLabel"] = "MyLevelLabel", ["MyRankLabel"] = "MyRankLabel",
                    ["MyCostLabel"] = "MyCostLabel", ["MyDecomp"] = "MyDecomp", ["IndeckTicker1"] = "IndeckTicker1", ["IndeckTicker2"] = "IndeckTicker2",
                    ["NewTicker"] = "NewTicker" } },
                new SceneObject("MyIcon", "UISprite"),
                new SceneObject("MyGrade", "UISprite"),
                new SceneObject("MyBg", "UISprite"),
                new SceneObject("MyCooltime", "UISprite"),
                new SceneObject("MyNameLabel", "UILabel", "UILocalize"),
                new SceneObject("MyLevelLabel", "UILabel"),
                new SceneObject("MyRankLabel", "UILabel"),
                new SceneObject("MyCostLabel", "UILabel"),
                new SceneObject("MyDecomp", "UISprite") { Active = false, Values = { ["spriteName"] = "ui_icon_decomp" } },
                new SceneObject("IndeckTicker1", "UISprite") { Active = false },
                new SceneObject("IndeckTicker2", "UISprite") { Active = false },
                new SceneObject("NewTicker", "UISprite") { Active = false },
            },
        };
    }
}
