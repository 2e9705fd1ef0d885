/// <summary>
/// 道具ID，与 EnumDataDef.DLPropDataName 的编号一致
/// </summary>
public enum PropID
{
    Diamond = 20005,    //钻石
}
