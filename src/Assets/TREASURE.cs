// The treasures whose levels give battle bonuses.
public enum TREASURE
{
    KINGBLADE,
    KINGSCROWN,
    GODSARROW,
    HOLYSTAFF,
    RINGOFSUN,
    HAMMEROFTHUNDER,
    LOVEOFWIDOWSPIDER,
    FROZENHEART,
    POTOFGOLD,
}
