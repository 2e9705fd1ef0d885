/*
 * Holds shop config rows and a small goods record. Shopdata holds a shop entry's flags, granted
 * items, cost item and cost value, plus several integer ID and info fields. All of them are plain
 * auto-properties with no parsing or caching.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class Shopdata : ConfigDataT<Shopdata>
{
    private static readonly string CONFIG_PATH = "Data/XML/Shopdata";
    public static readonly string fileName = CONFIG_PATH;

    /// <summary>
    /// 商店唯一ID
    /// </summary>
    public int id
    {
        get;
        set;
    }

    public int type
    {
        get;
        set;
    }

    public bool spill
    {
        get;
        set;
    }

    public bool hide
    {
        get;
        set;
    }

    public bool HangHarm
    {
        get;
        set;
    }

    /// <summary>
    /// 获得道具
    /// </summary>
    public Dictionary<int, int> getItem
    {
        get;
        set;
    }

    /// <summary>
    /// costItem and costValue are separate typed fields here, unlike SEHShopItemData, which packs
    /// type and amount into one string.
    /// </summary>
    public int costItem
    {
        get;
        set;
    }

    public float costValue
    {
        get;
        set;
    }

    public int artId
    {
        get;
        set;
    }

    public int giftTitleId
    {
        get;
        set;
    }

    public int baseMapId
    {
        get;
        set;
    }

    public int costHintId
    {
        get;
        set;
    }

    public int channelID
    {
        get;
        set;
    }

    public int channelInfo
    {
        get;
        set;
    }

    public int searchID
    {
        get;
        set;
    }

    public int iconFirstID
    {
        get;
        set;
    }

    public int adInfo
    {
        get;
        set;
    }
}

/// <summary>
/// GoodsStruct pairs an id with a num and derives from AbstractStruct rather than ConfigDataT.
/// </summary>
public class GoodsStruct : AbstractStruct
{
    public GoodsStruct()
    {

    }

    public int id
    {
        get;
        set;
    }

    public int num
    {
        get;
        set;
    }
}
