// One stat change an item gives: which stat, how it counts, how much.
public class STAT_ATTRIBUTE
{
    public ATTRIBUTE Attr;
    public ATTRIBUTE_TYPE ValueType;
    public float data;
}
