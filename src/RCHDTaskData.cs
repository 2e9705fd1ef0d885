using System.Collections.Generic;

/// <summary>
/// 活动任务表; getAward[0] 为 "propId:num|propId:num"
/// </summary>
public class RCHDTaskData : ConfigDataT<RCHDTaskData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCHDTaskData";

    public int id { get; set; }
    public List<string> getAward { get; set; }
}
