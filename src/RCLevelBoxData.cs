/*
 * Star chest row. RCPlayerData.GetLevelBoxIndex returns pOpenLevelBox + 1 as the next id to look
 * up here.
 */
using System.Collections.Generic;

/// <summary>
/// 关卡星星宝箱表
/// </summary>
public class RCLevelBoxData : ConfigDataT<RCLevelBoxData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCLevelBoxData";

    public int id { get; set; }
    public int pCostStars { get; set; }
    public Dictionary<int, int> pAwardItem { get; set; }
}
