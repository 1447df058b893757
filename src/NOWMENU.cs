// The main menu tab the user is on.
public enum NOWMENU
{
    SHOP,
    WAVE,
    BATTLE,
    DUNGEON,
    TREASURE,
}
