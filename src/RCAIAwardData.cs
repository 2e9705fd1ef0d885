/*
 * Config row type read from the file below. The low, middle and high level values sit next to the
 * low, middle and high item dictionaries, along with maxHit.
 */
using System.Collections.Generic;

/// <summary>
/// AI奖励表, key 为行序号 (从 1 开始)
/// </summary>
public class RCAIAwardData : ConfigDataT<RCAIAwardData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCAIAwardData";

    public int maxHit { get; set; }
    public int lowLevel { get; set; }
    public int middleLevel { get; set; }
    public int highLevel { get; set; }
    public Dictionary<int, int> lowItem { get; set; }
    public Dictionary<int, int> middleItem { get; set; }
    public Dictionary<int, int> highItem { get; set; }
}
