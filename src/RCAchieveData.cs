/*
 * Achievement config row: display text and icon, counts per target in taskTargetCount, sub-task
 * counts, and reward strings in getItem. RCPlayerData keeps each achievement's progress
 * separately, in pAchieveList, under the same id.
 */
using System.Collections.Generic;

/// <summary>
/// 成就表, id 为成就类型; getItem 各项为 "propId:num"
/// </summary>
public class RCAchieveData : ConfigDataT<RCAchieveData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCAchieveData";

    public int id { get; set; }
    public string typeName { get; set; }
    public string name { get; set; }
    public string title { get; set; }
    public string iconImg { get; set; }
    public string content { get; set; }
    public Dictionary<int, int> taskTargetCount { get; set; }
    public List<int> subTaskCount { get; set; }
    public List<string> getItem { get; set; }
}
