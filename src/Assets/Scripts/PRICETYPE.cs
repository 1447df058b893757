// Whether the store shows an item to buy or to sell (SEL is the same as SELL).
public enum PRICETYPE
{
    BUY,
    SELL,
    SEL = SELL,
}
