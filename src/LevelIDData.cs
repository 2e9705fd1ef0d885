/// <summary>
/// 编辑器关卡表的一行: Grammar 为这一关的路段(RoadID)序列, 如 "1001|1002|1003"
/// </summary>
public class LevelIDData
{
    public string ID;
    public string Grammar;
}
