using System.Collections.Generic;

/// <summary>
/// 地图表, key 为地图序号 (从 1 开始), 每级升级的消耗道具和数量
/// </summary>
public class MapData : ConfigDataT<MapData>
{
    public static readonly string fileName = "Data/XML/RCXML/MapData";

    public float mapMaxLevel { get; set; }
    public List<int> upGrandType { get; set; }
    public List<int> upGrandNum { get; set; }
}
