/// <summary>
/// 编辑器单元路径表的一行: 单元ID (CID) 对应的预制体路径, Amo 为道具预加载数量
/// </summary>
public class UnitPathData
{
    public string ID;
    public string Path;
    public string Amo;
}
