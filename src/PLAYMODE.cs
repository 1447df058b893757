// How a battle is played: NORMAL (dungeon and PvP; BATTLE and STORY are other names for it) or CHALLENGE (endless).
public enum PLAYMODE
{
    NORMAL,
    CHALLENGE,
    BATTLE = NORMAL,
    STORY = NORMAL,
}
