using System.Collections.Generic;

/// <summary>
/// 编辑器路段表的一行. DList: 依次铺的单元(UnitRoad)ID, '|' 分开;
/// Mode: 0 普通, 1 任务循环; Task/TaskCount: 路段任务的 TaskIDData ID 和数量;
/// Chain: 任务循环时轮流使用的路段ID, '|' 分开 (没有时为空)
/// </summary>
public class RoadIDData
{
    public string ID;
    public string DList;
    public string Group;
    public string Mode;
    public string Task;
    public string TaskCount;
    public string Chain;

    public List<string> pDList()
    {
        return new List<string>(DList.Split('|'));
    }
}
