/*
 * Holds one task type row. Unlike the shop and sign tables, getAward is a string list, so each
 * entry must still be split on ':' before its prop id and count can be used.
 */
using System.Collections.Generic;

/// <summary>
/// 任务表, id 为任务类型; getAward 各项为 "propId:num"
/// </summary>
public class RCTaskInfoData : ConfigDataT<RCTaskInfoData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCTaskInfoData";

    public int id { get; set; }
    public string content { get; set; }
    public string iconImg { get; set; }
    public Dictionary<int, int> filtTaskType { get; set; }
    public List<string> getAward { get; set; }
}
