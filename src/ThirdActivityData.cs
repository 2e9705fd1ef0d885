/*
 * Same shape as SecondActivityData: an id and a Reward dictionary with integer keys and values,
 * loaded from its own path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;


public class ThirdActivityData : ConfigDataT<ThirdActivityData>
{
    private static readonly string CONFIG_PATH = "Data/XML/ThirdActivityData";
    public static readonly string fileName = CONFIG_PATH;

    public int id { get; set; }

    /// <summary>
    /// 奖励物品ID
    /// </summary>
    public Dictionary<int, int> Reward { get; set; }
}
