/*
 * Item categories: NULL at 0 is the default, and Prop through Material are 1 to 6.
 */
namespace EnumDataDef
{
    public enum GoodItemType
    {
        NULL = 0,
        Prop,
        Role,
        Gold,
        Diamond,
        Key,
        Material

    }
}
