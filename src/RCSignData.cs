/*
 * Holds one sign-in day keyed by day number: its name, art, propNum text and pTip value, plus
 * getItem as an int-to-int map. It carries data only.
 */
using System.Collections.Generic;

/// <summary>
/// 签到表, id 为第几天
/// </summary>
public class RCSignData : ConfigDataT<RCSignData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCSignData";

    public int id { get; set; }
    public string dayName { get; set; }
    public string artId { get; set; }
    public string propNum { get; set; }
    public int pTip { get; set; }
    public Dictionary<int, int> getItem { get; set; }
}
