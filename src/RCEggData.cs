/*
 * Gacha egg row. getType and getNum are parallel lists matched by index, and Probability holds the
 * odds strings for each map.
 */
using System.Collections.Generic;

/// <summary>
/// 扭蛋表: 消耗道具, 每次的消耗数量, 可得道具和数量, 各地图的概率 ("a|b|...")
/// </summary>
public class RCEggData : ConfigDataT<RCEggData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCEggData";

    public int id { get; set; }
    public int CostType { get; set; }
    public List<int> CostNum { get; set; }
    public List<int> getType { get; set; }
    public List<int> getNum { get; set; }
    public List<string> Probability { get; set; }
}
