/*
 * Rows of the gift table, read on the first dataMap access and keyed by id; getItem comes from
 * comma-separated "key:value" pairs parsed as ints.
 */
using System.Collections.Generic;

/// <summary>
/// 礼包表
/// </summary>
public class DLGiftData : ConfigDataT<DLGiftData>
{
    public static readonly string fileName = "Data/XML/DLXML/DLGiftData";

    public int id { get; set; }
    public int type { get; set; }
    public string name { get; set; }
    public int spill { get; set; }
    public int searchID { get; set; }
    public string artId { get; set; }
    public string costHintId { get; set; }
    public string giftTitleId { get; set; }
    public Dictionary<int, int> getItem { get; set; }
}
