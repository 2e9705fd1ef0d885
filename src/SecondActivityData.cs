/*
 * Config row for an activity entry: an integer id and a Reward dictionary keyed by item ID with
 * integer values.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class SecondActivityData : ConfigDataT<SecondActivityData>
{
    private static readonly string CONFIG_PATH = "Data/XML/SecondActivityData";
    public static readonly string fileName = CONFIG_PATH;

    public int id { get; set; }

    /// <summary>
    /// 奖励物品ID
    /// </summary>
    public Dictionary<int, int> Reward { get; set; }
}
