using UnityEngine;

public enum BATTLEMODE
{
    DUNGEON = 0,
    ENDLESS ,
};

public enum ATTRIBUTE
{
    STRUP = 1,
    STRDOWN ,
    DEXUP,
    DEXDOWN,
    INTUP,
    INTDOWN,
    DAMAGEUP,
    DAMAGEDOWN,
    HPUP,
    HPDOWN,

    MANAUP,
    MANADOWN,

    DPUP,
    DPDOWN,

    TARGETDPUP,
    TARGETDPDOWN,
    MANARECOVERYUP,
    MANARECOVERYDOWN,
    ATTACKSPEEDUP,
    ATTACKSPEEDDOWN,
    LIFESTEAL ,
    LIFEGIVE,
    DODGEUP,
    DODGEDOWN,
    STURN,
    NOSTURN,

};
public enum ATTRIBUTE_TYPE
{
    ABSOLUTE = 0,
    PERCENT = 1,
}

public enum BATTLEKIND
{
    PVP = 0,
    DUNGEON = 1,
    INFINITYBATTLE = 2,
}
