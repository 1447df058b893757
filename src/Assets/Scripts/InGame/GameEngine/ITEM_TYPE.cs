// An item's kind, as the item table names it.
public enum ITEM_TYPE
{
    WEAPON,
    ARMOR,
    ACCESSORY,
}
