/*
 * Shop tabs are numbered from 1, so the default value 0 matches no member.
 */
namespace EnumDataDef
{
    public enum ShopPage
    {
        Physic = 1,
        Gold = 2,
        Diamond = 3,
        Gift = 4,
    }
}
