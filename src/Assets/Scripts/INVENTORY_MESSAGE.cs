// The answer of the inventory to a purchase.
public enum INVENTORY_MESSAGE
{
    BUYSUEECSS,
    ERR_NOT_ENOUGH_BOOTY,
    ERR_UNIQUE,
    ERR_ARTIFACT,
}
