using System.Collections.Generic;

// An item of the store and the inventory.
public class ItemData
{
    public string Name;
    public string Explanation;
    public string Icon;
    public int Price;
    public ITEM_GRADE Grade;
    public ITEM_TYPE Type;
    public List<STAT_ATTRIBUTE> Attrlist = new List<STAT_ATTRIBUTE>();
}
