/*
 * Holds one shop entry: string ids for art, map, name image, cost hint and gift tip background,
 * plus three Dictionary<int, int> columns: getItem, payItem and additional. It carries data only
 * and has no logic.
 */
using System.Collections.Generic;

/// <summary>
/// 商店表
/// </summary>
public class RCShopData : ConfigDataT<RCShopData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCShopData";

    public int id { get; set; }
    public string artId { get; set; }
    public string miniArtId { get; set; }
    public string baseMapId { get; set; }
    public string NameImg { get; set; }
    public string costHintId { get; set; }
    public string giftTipBG { get; set; }
    public Dictionary<int, int> getItem { get; set; }
    public Dictionary<int, int> payItem { get; set; }
    public Dictionary<int, int> additional { get; set; }
}
