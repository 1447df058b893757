/*
 * Holds constants and static helpers shared across the game: string keys, tuning numbers, and
 * lookups that turn unit codes, grades and ranks into data, localized text, icon names and
 * multipliers. The class derives from MonoBehaviour, but every member here is static or const, so
 * callers use it without an instance. The name and description lookups read the current user's
 * language from DB.Instance.USER and index Localization.dictionary with it. UnitCodeToMonsterdata
 * calls GetMonsterRank when asked for a random rank, and TestRankProbability exercises that same
 * roll. Each `...Key` method returns the exact key its sibling method looks up, so the two must be
 * edited together.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Serves only as a container for constants and static helpers; it has no instance fields or Unity
/// callbacks, so attaching it to a GameObject adds no behaviour.
/// </summary>
public class COMMON : MonoBehaviour {
    /// <summary>
    /// Static but neither const nor readonly, so any code can replace the array or change its five
    /// entries at run time, and every reader sees that change.
    /// </summary>
    public static string[] TESTENEMYID = new string[]{"BattleTest1", "BattleTest2","BattleTest3", "BattleTest4", "BattleTest5" };

	/// <summary>
	/// These achievement keys are plain strings; comparisons against them are exact and
	/// case-sensitive, so the stored values must match character for character.
	/// </summary>
	public const string ACHIVENONE = "ACHIVENONE";
	public const string ACHIVEDUNGEON = "AchiveDeungeon";
	public const string ACHIVEPVP = "AchivePVP";
	public const string ACHIVEMISSON = "AciveMission";
	public const string ACHIVEFIRSTPVP = "AchiveFirstPVP";

    /// <summary>
    /// Name strings that tell the notice popup apart from the warning popup.
    /// </summary>
    public  const  string POPUPNAMENOTICE = "PopupNoticeName";
    public  const  string POPUPNAMEWORNING = "PopupWarningName";

    /// <summary>
    /// The setting key stored alongside the two language indices that follow; English is 0 and
    /// Korean is 1.
    /// </summary>
    public const string LENGUAGESET = "LenguageSet";
    public const int LENGENG = 0;
    public const int LENGKOR = 1;

    /// <summary>
    /// Keys for a server check time and a required-update version; the constants carry only the key
    /// names, not the values.
    /// </summary>
    public  const  string SERVERCHECKTIME = "SeverCheckTime";
    public  const  string NEEDUPDATAVERSION = "NeedUpdateVersion";

    /// <summary>
    /// Product keys, one per diamond pack; the number in each name appears in its key string, so
    /// new packs should follow the same pattern to stay distinguishable.
    /// </summary>
    public const string IAPDIAMOND100 = "IAPDiamond100";
    public const string IAPDIAMOND600 = "IAPDiamond600";
    public const string IAPDIAMOND1400 = "IAPDiamond1400";
    public const string IAPDIAMOND8500 = "IAPDiamond8500";
    public const string IAPDIAMOND20000 = "IAPDiamond20000";

    /// <summary>
    /// Three starter product keys, lettered A to C.
    /// </summary>
    public const string IAPSTARTA = "IAPStartA";
    public const string IAPSTARTB = "IAPStartB";
    public const string IAPSTARTC = "IAPStartC";

    /// <summary>
    /// Paired flag strings for a sold state and an unsold state, compared as whole strings.
    /// </summary>
    public const string NOSALED = "NoSaled";
    public const string YESSALED = "YesSaled";

    /// <summary>
    /// Key names for the stored user id, password, nickname, level and experience; all share one
    /// prefix, so a new key should use that prefix too.
    /// </summary>
    public const string IDKEY = "GateKeeper_User_ID";
    public const string PWKEY = "GateKeeper_User_PW";
    public const string NICKKEY = "GateKeeper_Character_NICK";
    public const string LVKEY = "GateKeeper_Character_LEVEL";
    public const string EXPKEY = "GateKeeper_Character_EXP";

    /// <summary>
    /// Movement tuning: for speed, rotation speed and acceleration, the player's value is 5, 4 and
    /// 2 times the enemy's (10 vs 2, 7200 vs 1800, 30 vs 15).
    /// </summary>
    public const float PLAYERSPEED = 10f;
    public const float PLAYERROTATIONSPEED = 7200f;
    public const float PLAYERACCSPEED = 30f;
    public const float ENEMYSPEED = 2f;
    public const float ENEMYROTATIONSPEED = 1800f;
    public const float ENEMYACCSPEED = 15f;
    /// <summary>
    /// Time values kept as floats so they can be compared directly with float timers; the fade time
    /// is 0.2.
    /// </summary>
    public const float DEADTIME = 10f;
    public const float ANIMATION_DEFAULT_FADETIME = 0.2f;

    /// <summary>
    /// Two distinct integer markers, 1 and 2, that tell server time apart from client time; zero is
    /// left unused.
    /// </summary>
    public const int INSERVERTIME = 1;
    public const int INCLIENTTIME = 2;

    /// <summary>
    /// Sprite names for eight title text images; each string must match an asset name exactly, or
    /// the lookup that uses it finds nothing.
    /// </summary>
    public const string TextImgKingsBlade = "ui_txt_T_Blade";
    public const string TextImgKingsClown = "ui_txt_T_Clown";
    public const string TextImgFrozenHeart = "ui_txt_T_Frozen";
    public const string TextImgHammerOfThunder = "ui_txt_T_Hammer";
    public const string TextImgLoveOfWidowSpider = "ui_txt_T_Love";
    public const string TextImgRingOfSun = "ui_txt_T_Ring";
    public const string TextImgGodsArrow = "ui_txt_T_Arrow";
    public const string TextImgHolyStaff = "ui_txt_T_Staff";

    /// <summary>
    /// Deck slot indices, running 0 to 2, for PvP, endless and dungeon waves.
    /// </summary>
    public const int WAVEDECKNUMPVP = 0;
    public const int WAVEDECKNUMENDLESS = 1;
    public const int WAVEDECKNUMDUNGEON = 2;

    /// <summary>
    /// Sort modes start at 1, not 0, so a zero value matches none of the three modes.
    /// </summary>
    public const int SORTGRADE = 1;
    public const int SORTCOST = 2;
    public const int SORTLEVEL = 3;

    /// <summary>
    /// Keys and reply strings for deck changes; OK and NO are the literal values compared against.
    /// </summary>
    public const string CHANGEDECKEXIST = "ChangeDeckExist";
    public const string CHANGEOK = "OK";
    public const string CHANGENO = "NO";
    public const string CHANGEDECK = "ChangeDeck";

    /// <summary>
    /// Returns a new list holding the same elements in the same order. The copy is shallow: with
    /// reference types, both lists point to the same objects, so changing an object through one
    /// list shows in the other, while adding or removing items does not. An empty input gives an
    /// empty list, and a null input throws on `data.Count`.
    /// </summary>
    public static List<T> CopyList<T>(List<T> data)
    {
        // The new list starts empty and grows as items are added; passing `data.Count` to the
        // constructor would avoid regrowth but would not change the result.
        List<T> newList = new List<T>();
        // Copies by index so the original order is kept exactly.
        for (int i=0; i<data.Count; i++)
        {
            newList.Add(data[i]);
        }
        return newList;
    }

    /// <summary>
    /// Builds a new HaveMonster for a unit code, usually at level 1 with the given rank and unique
    /// number. Passing "R" as the rank makes one random roll through GetMonsterRank, shared by
    /// whichever case matches. BLANK gets level 0 and "NoNumber", and TIMER always gets "NoNumber"
    /// whatever uniqueNum is. A code not listed in the switch leaves the result null, so callers
    /// must handle null.
    /// </summary>
    public static HaveMonster UnitCodeToMonsterdata(UNITCODE c, string monRank, string uniqueNum = "DungeonMonster")
    {   
        // Stays null unless a case below matches; this is the value returned for an unlisted code.
        HaveMonster result = null;
        string rank = monRank;
        // "R" is the only rank string that triggers a roll; every other string, including an empty
        // one, is stored unchanged.
        if (monRank == "R")
        {
            rank = COMMON.GetMonsterRank();
        }

        // Each case maps a UNITCODE to the MONSTER_CODE_UNIT with the same name and stores that
        // enum's integer value. A new unit needs a case here and matching cases in the name, key
        // and description methods below.
        switch (c)
        { 
            case UNITCODE.ACHER:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.ACHER,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.AVENGER:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.AVENGER,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.AXESOLDIER:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.AXESOLDIER,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            // The empty slot is the one entry built with level 0 and a fixed unique number, so
            // callers can tell it apart from a real unit.
            case UNITCODE.BLANK:
                result = new HaveMonster();
                result.MonsterCode = (int)MONSTER_CODE_UNIT.BLANK;
                result.MonsterLv = 0;
                result.MonsterRank = rank;
                result.MonsterUniqueNum = "NoNumber";
                break;
            case UNITCODE.CANNONSOLDIER:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.CANNONSOLDIER,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.COWARDBILL:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.COWARDBILL,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.DEFENDER:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.DEFENDER,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.GABRIEL:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.GABRIEL,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.KNIGHT:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.KNIGHT,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.MAGICIAN:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.MAGICIAN,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.MANTICORE:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.MANTICORE,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.PRIEST:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.PRIEST,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.SKULLMUSKETEER:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.SKULLMUSKETEER,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.SLAYER:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.SLAYER,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.WARLOCK:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.WARLOCK,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.CRAP: 
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.CRAP,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.SKELETON:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.SKELETON,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.MECHANIC:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.MECHANIC,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.METEOR:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.METEOR,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.THUNDERBOLT:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.THUNDERBOLT,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            case UNITCODE.SKULLSWORDSMAN:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.SKULLSWORDSMAN,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = uniqueNum
                };
                break;
            // TIMER ignores the uniqueNum argument and always uses "NoNumber", just as BLANK does.
            case UNITCODE.TIMER:
                result = new HaveMonster()
                {
                    MonsterCode = (int)MONSTER_CODE_UNIT.TIMER,
                    MonsterLv = 1,
                    MonsterRank = rank,
                    MonsterUniqueNum = "NoNumber"
                };
                break;
        }
        // Null for any UNITCODE value not handled above.
        return result;
    }



    /// <summary>
    /// Returns a unit's display name in the current user's language. It looks up the unit's key in
    /// Localization.dictionary, then indexes the stored entry with user.UserLenguage. The key is
    /// mostly the code's own name, but MECHANIC uses "CRAZYROBOT", THUNDERBOLT uses "THUNDER" and
    /// BLANK uses "NotEnoughSlot". An unlisted code returns "NONE" without any lookup.
    /// </summary>
    public static string UnitCodeToName(UNITCODE c)
    {
        // The user is read once per call, so the language in effect at call time decides the text.
        UserInfo user = DB.Instance.USER;
        // Fallback returned as-is when no case matches; it is not localized.
        string result = "NONE";
       
        switch (c)
        {
            case UNITCODE.ACHER:
                result = (Localization.dictionary["ACHER"])[user.UserLenguage];
                break;
            case UNITCODE.AVENGER:
                result = (Localization.dictionary["AVENGER"])[user.UserLenguage];
                break;
            case UNITCODE.AXESOLDIER:
                result = (Localization.dictionary["AXESOLDIER"])[user.UserLenguage];
                break;
            // For an empty slot the lookup shows the not-enough-slot message instead of a unit
            // name.
            case UNITCODE.BLANK:
                result = (Localization.dictionary["NotEnoughSlot"])[user.UserLenguage];
                break;
            case UNITCODE.CANNONSOLDIER:
                result = (Localization.dictionary["CANNONSOLDIER"])[user.UserLenguage];
                break;
            case UNITCODE.COWARDBILL:
                result = (Localization.dictionary["COWARDBILL"])[user.UserLenguage];
                break;
            case UNITCODE.DEFENDER:
                result = (Localization.dictionary["DEFENDER"])[user.UserLenguage];
                break;
            case UNITCODE.GABRIEL:
                result = (Localization.dictionary["GABRIEL"])[user.UserLenguage];
                break;
            case UNITCODE.KNIGHT:
                result = (Localization.dictionary["KNIGHT"])[user.UserLenguage];
                break;
            case UNITCODE.MAGICIAN:
                result = (Localization.dictionary["MAGICIAN"])[user.UserLenguage];
                break;
            case UNITCODE.MANTICORE:
                result = (Localization.dictionary["MANTICORE"])[user.UserLenguage];
                break;
            case UNITCODE.PRIEST:
                result = (Localization.dictionary["PRIEST"])[user.UserLenguage];
                break;
            case UNITCODE.SKULLMUSKETEER:
                result = (Localization.dictionary["SKULLMUSKETEER"])[user.UserLenguage];
                break;
            case UNITCODE.SLAYER:
                result = (Localization.dictionary["SLAYER"])[user.UserLenguage];
                break;
            case UNITCODE.WARLOCK:
                result = (Localization.dictionary["WARLOCK"])[user.UserLenguage];
                break;
            case UNITCODE.CRAP:
                result = (Localization.dictionary["CRAP"])[user.UserLenguage];
                break;
            case UNITCODE.SKELETON:
                result = (Localization.dictionary["SKELETON"])[user.UserLenguage];
                break;
            // The key for MECHANIC is not its enum name; UnitCodeToNameKey returns the same key,
            // so the two must change together.
            case UNITCODE.MECHANIC:
                result = (Localization.dictionary["CRAZYROBOT"])[user.UserLenguage];
                break;
            case UNITCODE.METEOR:
                result = (Localization.dictionary["METEOR"])[user.UserLenguage];
                break;
            // Here too the key is a shortened form of the enum name, and the key method mirrors
            // it.
            case UNITCODE.THUNDERBOLT:
                result = (Localization.dictionary["THUNDER"])[user.UserLenguage];
                break;
            case UNITCODE.SKULLSWORDSMAN:
                result = (Localization.dictionary["SKULLSWORDSMAN"])[user.UserLenguage];
                break;
            case UNITCODE.TIMER:
                result = (Localization.dictionary["TIMER"])[user.UserLenguage];
                break;
        }
        return result;
    }
    /// <summary>
    /// Returns the localization key UnitCodeToName would look up, without looking it up, so a
    /// caller can store the key and resolve it later in any language. For example, MECHANIC gives
    /// "CRAZYROBOT" and BLANK gives "NotEnoughSlot"; an unlisted code gives "NONE".
    /// </summary>
    public static string UnitCodeToNameKey(UNITCODE c)
    {
        // "NONE" is returned for unlisted codes, so a caller that resolves this key must expect a
        // value that may not be in the dictionary.
        string result = "NONE";

        switch (c)
        {
            case UNITCODE.ACHER:
                result = "ACHER";
                break;
            case UNITCODE.AVENGER:
                result = "AVENGER";
                break;
            case UNITCODE.AXESOLDIER:
                result = "AXESOLDIER";
                break;
            case UNITCODE.BLANK:
                result = "NotEnoughSlot";
                break;
            case UNITCODE.CANNONSOLDIER:
                result = "CANNONSOLDIER";
                break;
            case UNITCODE.COWARDBILL:
                result = "COWARDBILL";
                break;
            case UNITCODE.DEFENDER:
                result = "DEFENDER";
                break;
            case UNITCODE.GABRIEL:
                result = "GABRIEL";
                break;
            case UNITCODE.KNIGHT:
                result = "KNIGHT";
                break;
            case UNITCODE.MAGICIAN:
                result = "MAGICIAN";
                break;
            case UNITCODE.MANTICORE:
                result = "MANTICORE";
                break;
            case UNITCODE.PRIEST:
                result = "PRIEST";
                break;
            case UNITCODE.SKULLMUSKETEER:
                result = "SKULLMUSKETEER";
                break;
            case UNITCODE.SLAYER:
                result ="SLAYER";
                break;
            case UNITCODE.WARLOCK:
                result = "WARLOCK";
                break;
            case UNITCODE.CRAP:
                result = "CRAP";
                break;
            case UNITCODE.SKELETON:
                result = "SKELETON";
                break;
            case UNITCODE.MECHANIC:
                result = "CRAZYROBOT";
                break;
            case UNITCODE.METEOR:
                result = "METEOR";
                break;
            case UNITCODE.THUNDERBOLT:
                result = "THUNDER";
                break;
            case UNITCODE.SKULLSWORDSMAN:
                result = "SKULLSWORDSMAN";
                break;
            case UNITCODE.TIMER:
                result = "TIMER";
                break;
        }
        return result;
    }

    /// <summary>
    /// Returns a unit's localized description the same way UnitCodeToName returns its name. Each
    /// key is the name key followed by " desc", e.g. "CRAZYROBOT desc" for MECHANIC. Unlisted codes
    /// return "NONE".
    /// </summary>
    public static string UnitCodeToDesc(UNITCODE c)
    {
        UserInfo user = DB.Instance.USER;
        string result = "NONE";

        switch (c)
        {
            case UNITCODE.ACHER:
                result = (Localization.dictionary["ACHER desc"])[user.UserLenguage];
                break;
            case UNITCODE.AVENGER:
                result = (Localization.dictionary["AVENGER desc"])[user.UserLenguage];
                break;
            case UNITCODE.AXESOLDIER:
                result = (Localization.dictionary["AXESOLDIER desc"])[user.UserLenguage];
                break;
            case UNITCODE.BLANK:
                result = (Localization.dictionary["NotEnoughSlot desc"])[user.UserLenguage];
                break;
            case UNITCODE.CANNONSOLDIER:
                result = (Localization.dictionary["CANNONSOLDIER desc"])[user.UserLenguage];
                break;
            case UNITCODE.COWARDBILL:
                result = (Localization.dictionary["COWARDBILL desc"])[user.UserLenguage];
                break;
            case UNITCODE.DEFENDER:
                result = (Localization.dictionary["DEFENDER desc"])[user.UserLenguage];
                break;
            case UNITCODE.GABRIEL:
                result = (Localization.dictionary["GABRIEL desc"])[user.UserLenguage];
                break;
            case UNITCODE.KNIGHT:
                result = (Localization.dictionary["KNIGHT desc"])[user.UserLenguage];
                break;
            case UNITCODE.MAGICIAN:
                result = (Localization.dictionary["MAGICIAN desc"])[user.UserLenguage];
                break;
            case UNITCODE.MANTICORE:
                result = (Localization.dictionary["MANTICORE desc"])[user.UserLenguage];
                break;
            case UNITCODE.PRIEST:
                result = (Localization.dictionary["PRIEST desc"])[user.UserLenguage];
                break;
            case UNITCODE.SKULLMUSKETEER:
                result = (Localization.dictionary["SKULLMUSKETEER desc"])[user.UserLenguage];
                break;
            case UNITCODE.SLAYER:
                result = (Localization.dictionary["SLAYER desc"])[user.UserLenguage];
                break;
            case UNITCODE.WARLOCK:
                result = (Localization.dictionary["WARLOCK desc"])[user.UserLenguage];
                break;
            case UNITCODE.CRAP:
                result = (Localization.dictionary["CRAP desc"])[user.UserLenguage];
                break;
            case UNITCODE.SKELETON:
                result = (Localization.dictionary["SKELETON desc"])[user.UserLenguage];
                break;
            case UNITCODE.MECHANIC:
                result = (Localization.dictionary["CRAZYROBOT desc"])[user.UserLenguage];
                break;
            case UNITCODE.METEOR:
                result = (Localization.dictionary["METEOR desc"])[user.UserLenguage];
                break;
            case UNITCODE.THUNDERBOLT:
                result = (Localization.dictionary["THUNDER desc"])[user.UserLenguage];
                break;
            case UNITCODE.SKULLSWORDSMAN:
                result = (Localization.dictionary["SKULLSWORDSMAN desc"])[user.UserLenguage];
                break;
            case UNITCODE.TIMER:
                result = (Localization.dictionary["TIMER desc"])[user.UserLenguage];
                break;
        }
        return result;
    }
    /// <summary>
    /// Returns the description key UnitCodeToDesc would look up; every value equals
    /// UnitCodeToNameKey's result plus " desc", so the two key tables must stay in step.
    /// </summary>
    public static string UnitCodeToDescKey(UNITCODE c)
    {
        string result = "NONE";

        switch (c)
        {
            case UNITCODE.ACHER:
                result = "ACHER desc";
                break;
            case UNITCODE.AVENGER:
                result = "AVENGER desc";
                break;
            case UNITCODE.AXESOLDIER:
                result = "AXESOLDIER desc";
                break;
            case UNITCODE.BLANK:
                result = "NotEnoughSlot desc";
                break;
            case UNITCODE.CANNONSOLDIER:
                result = "CANNONSOLDIER desc";
                break;
            case UNITCODE.COWARDBILL:
                result = "COWARDBILL desc";
                break;
            case UNITCODE.DEFENDER:
                result = "DEFENDER desc";
                break;
            case UNITCODE.GABRIEL:
                result = "GABRIEL desc";
                break;
            case UNITCODE.KNIGHT:
                result = "KNIGHT desc";
                break;
            case UNITCODE.MAGICIAN:
                result = "MAGICIAN desc";
                break;
            case UNITCODE.MANTICORE:
                result = "MANTICORE desc";
                break;
            case UNITCODE.PRIEST:
                result = "PRIEST desc";
                break;
            case UNITCODE.SKULLMUSKETEER:
                result = "SKULLMUSKETEER desc";
                break;
            case UNITCODE.SLAYER:
                result = "SLAYER desc";
                break;
            case UNITCODE.WARLOCK:
                result = "WARLOCK desc";
                break;
            case UNITCODE.CRAP:
                result = "CRAP desc";
                break;
            case UNITCODE.SKELETON:
                result = "SKELETON desc";
                break;
            case UNITCODE.MECHANIC:
                result = "CRAZYROBOT desc";
                break;
            case UNITCODE.METEOR:
                result = "METEOR desc";
                break;
            case UNITCODE.THUNDERBOLT:
                result = "THUNDER desc";
                break;
            case UNITCODE.SKULLSWORDSMAN:
                result = "SKULLSWORDSMAN desc";
                break;
            case UNITCODE.TIMER:
                result = "TIMER desc";
                break;
        }
        return result;
    }
    /// <summary>
    /// Turns a grade name into an order number: Normal 1, Unique 2, Artifact 3. The match is exact
    /// and case-sensitive, so "normal" or null gives 0.
    /// </summary>
    public static int ParseGradeToNumber(string grade)
    {
        // Zero is the result for any unmatched grade and sorts below every valid one.
        int result = 0;
        switch(grade)
        {
            case "Normal":
                result = 1;
                break;
            case "Unique":
                result = 2;
                break;
            case "Artifact":
                result = 3;
                break;
        }
        return result;
    }

    /// <summary>
    /// Returns the level cap for a grade, which drops as grade rises: Normal 50, Unique 40,
    /// Artifact 30. An unknown grade gives 0, a cap no unit can be below.
    /// </summary>
    public static int GetGradeMaxLevel(string grade)
    {
        int result = 0;
        switch (grade)
        {
            case "Normal":
                result = 50;
                break;
            case "Unique":
                result = 40;
                break;
            case "Artifact":
                result = 30;
                break;
        }
        return result;
    }

    /// <summary>
    /// Maps an attack type to its icon sprite name. CANNON shares the ranged icon, and any other
    /// value falls back to the melee icon.
    /// </summary>
    public static string GetMonsterAttackTypeImg(yUnitCtrl.ATTACKTYPE type)
    {
        // Starting with the melee icon means a type with no case still gets a valid sprite name.
        string result = "ui_icon01_Melee";

        switch (type)
        {
            case yUnitCtrl.ATTACKTYPE.MELEE:
                result = "ui_icon01_Melee";
                break;
            case yUnitCtrl.ATTACKTYPE.RANGE:
                result = "ui_icon01_Range";
                break;
            // Cannon has no icon of its own and reuses the ranged one.
            case yUnitCtrl.ATTACKTYPE.CANNON:
                result = "ui_icon01_Range";
                break;
            case yUnitCtrl.ATTACKTYPE.MAGIC:
                result = "ui_icon01_Magic";
                break;
        }

        return result;
    }

    /// <summary>
    /// Rolls a random rank. It first picks a start tier of 1, 2 or 3, then climbs the ladder D, C,
    /// B, A, S, SS, SSS one step for each ProbCalculator(30, 100) call that returns true, stopping
    /// at the first false. A higher start tier begins further up the ladder and needs fewer wins to
    /// reach SSS. "M" is never produced here.
    /// </summary>
    public static string GetMonsterRank()
    {
        // Each reachable branch sets this, so the empty start value is never returned.
        string rank = string.Empty;
        // The integer form of Unity's Random.Range excludes its upper bound, so this yields 1, 2
        // or 3 and every value matches a case below.
        int startRank = Random.Range(1,4);
        // The same chance is passed to every promotion step, and each step makes its own call, so
        // the rank is decided by a run of separate rolls.
        int rankUpChance = 30; 
        // The three cases differ only in where they start and how many nested rolls they have:
        // tier 1 starts at D and has six rolls, tier 2 starts at C with five, tier 3 starts at B
        // with four. All three top out at SSS.
        switch(startRank)
        {
            // Tier 1: no wins gives D, then each straight win moves up one rank, so only six
            // straight wins give SSS. For example, win, win, lose gives B.
            case 1:
                if(yGameUtil.Instance.ProbCalculator(rankUpChance,100))
                {
                    if (yGameUtil.Instance.ProbCalculator(rankUpChance, 100))
                    {
                        if (yGameUtil.Instance.ProbCalculator(rankUpChance, 100))
                        {
                            if (yGameUtil.Instance.ProbCalculator(rankUpChance, 100))
                            {
                                if (yGameUtil.Instance.ProbCalculator(rankUpChance, 100))
                                {
                                    if (yGameUtil.Instance.ProbCalculator(rankUpChance, 100))
                                    {
                                        rank = "SSS";
                                    }
                                    else
                                    {
                                        rank = "SS";
                                    }
                                }
                                else
                                {
                                    rank = "S";
                                }
                            }
                            else
                            {
                                rank = "A";
                            }
                        }
                        else
                        {
                            rank = "B";
                        }
                    }
                    else
                    {
                        rank = "C";
                    }
                }
                else
                {
                    rank = "D";
                }
                break;
            // Tier 2 starts one rank higher at C. For example, win, win, lose gives A, and five
            // straight wins give SSS.
            case 2:
                if (yGameUtil.Instance.ProbCalculator(rankUpChance, 100))
                {
                    if (yGameUtil.Instance.ProbCalculator(rankUpChance, 100))
                    {
                        if (yGameUtil.Instance.ProbCalculator(rankUpChance, 100))
                        {
                            if (yGameUtil.Instance.ProbCalculator(rankUpChance, 100))
                            {
                                if (yGameUtil.Instance.ProbCalculator(rankUpChance, 100))
                                {
                                    rank = "SSS";
                                }
                                else
                                {
                                    rank = "SS";
                                }
                            }
                            else
                            {
                                rank = "S";
                            }
                        }
                        else
                        {
                            rank = "A";
                        }
                    }
                    else
                    {
                        rank = "B";
                    }
                }
                else
                {
                    rank = "C";
                }
                break;
            // Tier 3 starts at B, so one loss on the first roll still gives B, and four straight
            // wins give SSS.
            case 3:
                if (yGameUtil.Instance.ProbCalculator(rankUpChance, 100))
                {
                    if (yGameUtil.Instance.ProbCalculator(rankUpChance, 100))
                    {
                        if (yGameUtil.Instance.ProbCalculator(rankUpChance, 100))
                        {
                            if (yGameUtil.Instance.ProbCalculator(rankUpChance, 100))
                            {
                                rank = "SSS";
                            }
                            else
                            {
                                rank = "SS";
                            }
                        }
                        else
                        {
                            rank = "S";
                        }
                    }
                    else
                    {
                        rank = "A";
                    }
                }
                else
                {
                    rank = "B";
                }
                break;
        }

        // Always one of D, C, B, A, S, SS or SSS, because each start tier ends every path with a
        // set rank.
        return rank;
    }

    /// <summary>
    /// Rolls GetMonsterRank 1000 times and logs how many S, SS and SSS ranks came up, plus the loop
    /// index of the first SSS. Lower ranks are rolled but not counted. Each run uses fresh random
    /// rolls, so the counts differ from run to run.
    /// </summary>
    public static void TestRankProbability()
    {
        int sRank = 0;
        int ssRank = 0;
        int sssRank = 0;
        // Set on the first SSS, so later SSS results add to the count without moving the recorded
        // index.
        bool isSSS = false;
        // Stays 0 when no SSS appears, which reads the same as an SSS on the very first roll,
        // index 0.
        int firstSSS = 0;
        // A fixed sample of 1000; raising it gives steadier counts at the cost of more calls to
        // the roll helpers.
        for(int i=0; i<1000; i++)
        {
            string result =  COMMON.GetMonsterRank();
            switch (result)
            {
                case "S":
                    sRank += 1;
                    break;
                case "SS":
                    ssRank += 1;
                    break;
                case "SSS":
                    if (!isSSS)
                    {
                        isSSS = true;
                        firstSSS = i;
                    }
                    sssRank += 1;
                    break;
            }
        }
        // Reports the three counts and the first SSS index in one log line.
        Debug.Log(">>> Unit Rank Test Result [1]. sRnak = " + sRank + ", [2]. ssRank = " + ssRank + ", [3]. sssRank = " + sssRank + " , [4] FirstSSS Num = " + firstSSS);
    }

    /// <summary>
    /// Returns the rank-up multiplier for a grade and rank pair; every listed value is just above
    /// 1. Within a grade, D is lowest and SSS highest, and each higher grade gives more at the same
    /// rank: rank A gives 1.024 for Normal, 1.032 for Unique and 1.043 for Artifact. M is outside
    /// that order. It gives 1.020 for Normal, between C and B, and for Unique and Artifact it
    /// equals B.
    /// </summary>
    public static float GetMonsterRankUpRate(string grade, string rank)
    {
        // An unknown grade or rank returns 0.0, not 1.0, and both switches match exactly and are
        // case-sensitive.
        float result = 0.0f;
        switch (grade)
        {
            case "Normal":
                switch (rank)
                {
                    // M sits outside the D-to-SSS order. It also cannot come from GetMonsterRank,
                    // so it only reaches here from a rank set elsewhere.
                    case "M":
                        result = 1.020f;
                        break;
                    case "D":
                        result = 1.015f;
                        break;
                    case "C":
                        result = 1.018f;
                        break;
                    case "B":
                        result = 1.021f;
                        break;
                    case "A":
                        result = 1.024f;
                        break;
                    case "S":
                        result = 1.028f;
                        break;
                    case "SS":
                        result = 1.031f;
                        break;
                    case "SSS":
                        result = 1.035f;
                        break;
                }
                break;
            case "Unique":
                switch (rank)
                {
                    case "M":
                        result = 1.028f;
                        break;
                    case "D":
                        result = 1.020f;
                        break;
                    case "C":
                        result = 1.024f;
                        break;
                    case "B":
                        result = 1.028f;
                        break;
                    case "A":
                        result = 1.032f;
                        break;
                    case "S":
                        result = 1.036f;
                        break;
                    case "SS":
                        result = 1.040f;
                        break;
                    case "SSS":
                        result = 1.045f;
                        break;
                }
                break;
            case "Artifact":
                switch (rank)
                {
                    case "M":
                        result = 1.037f;
                        break;
                    case "D":
                        result = 1.025f;
                        break;
                    case "C":
                        result = 1.031f;
                        break;
                    case "B":
                        result = 1.037f;
                        break;
                    case "A":
                        result = 1.043f;
                        break;
                    case "S":
                        result = 1.049f;
                        break;
                    case "SS":
                        result = 1.055f;
                        break;
                    case "SSS":
                        result = 1.060f;
                        break;
                }
                break;
        }
        // 0.0 for any unmatched pair, otherwise the multiplier chosen by both switches.
        return result;
    }
}
