/*
 * Home item row: image, cost string, score, and lists of new entries and item names. pCost has to
 * be split on '*' to get the prop id and the count.
 */
using System.Collections.Generic;

/// <summary>
/// 家园表; pCost 为 "propId*num"
/// </summary>
public class RCHomeData : ConfigDataT<RCHomeData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCHomeData";

    public int id { get; set; }
    public string pPropImg { get; set; }
    public string pCost { get; set; }
    public int pScore { get; set; }
    public List<string> pNewAdd { get; set; }
    public List<string> pListItemName { get; set; }
}
