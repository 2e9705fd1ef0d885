//购买物品类型
public enum EPurchaseItemType
{
    None = 0,
    Money = 1,
    Item = 2,
    Level = 3,
}

public enum EIAPCODE_TYPE
{
    /// <summary>
    /// Regular codes start at 1000 with variants at 1001 to 1003, and Dynamic is 2000.
    /// </summary>
    Regular = 1000,
    Regular_A = 1001,
    Regular_B = 1002,
    Regular_C = 1003,
    Dynamic = 2000,
}
