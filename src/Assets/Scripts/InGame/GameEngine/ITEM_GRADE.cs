// An item's grade, as the item table names it.
public enum ITEM_GRADE
{
    NORMAL,
    UNIQUE,
    ARTIFACT,
}
