using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Gift pack row. The ID-like columns are kept as raw strings, apart from searchID.
/// </summary>
public class SEHGiftData : ConfigDataT<SEHGiftData>
{
    private static readonly string CONFIG_PATH = "Data/XML/SEH/SEHGiftData";
    public static readonly string fileName = CONFIG_PATH;

    //after	是否溢散	底图ID	花费推荐ID	资源ID	资产icon	标题	搜索表id	获取物品	礼包类型

    public int id { get; set; }
    /// <summary>
    /// 名字
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// 是否溢散
    /// </summary>
    public bool spill { get; set; }
    public string baseMapId { get; set; }
    public string costHintId { get; set; }
    public string artId { get; set; }
    public string propId { get; set; }
    public string giftTitleId { get; set; }
    public int searchID { get; set; }
    /// <summary>
    /// 获得道具 道具ID:道具数量
    /// </summary>
    public Dictionary<int, int> getItem { get; set; }
    /// <summary>
    /// 礼包类型1连续2限购3多选二
    /// </summary>
    public int type { get; set; }
}
