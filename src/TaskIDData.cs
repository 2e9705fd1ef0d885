/// <summary>
/// 编辑器关口任务表的一行. UseCompound/UseMany 为 "0" 或 "1";
/// Compound*/Many* 的各项用 '|' 分开, 三列项数相同
/// </summary>
public class TaskIDData
{
    public string ID;
    public string UseCompound;
    public string UseMany;
    public string TaskStyle;
    public string TaskCount;
    public string TaskReward;
    public string CompoundStyle;
    public string CompoundCount;
    public string CompoundReward;
    public string ManyStyle;
    public string ManyCount;
    public string ManyReward;
}
