// Whether the game reads its test data (TESTON) or the live tables.
public enum TESTMODE
{
    TESTOFF,
    TESTON,
}
