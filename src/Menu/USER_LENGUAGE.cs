// The user's language: the column of the Localization table (COMMON.LENGENG, COMMON.LENGKOR).
public enum USER_LENGUAGE
{
    ENGLISH = 0,
    KOREA = 1,
}
