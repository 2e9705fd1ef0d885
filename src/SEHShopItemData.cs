/*
 * Config row for a shop item. Its itemPay text holds a pay type and a pay amount separated by '|'.
 * The two read-only properties each parse their own part and cache it in a field whose zero value
 * means not yet parsed.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class SEHShopItemData : ConfigDataT<SEHShopItemData>
{
    private static readonly string CONFIG_PATH = "Data/XML/SEH/SEHShopItemData";
    public static readonly string fileName = CONFIG_PATH;
    int mItemPayType = 0;
    float mItemPayCount = 0;

    //唯一ID	类型	商品名称	内容表	料号	花费	复购状态

    /// <summary>
    /// 商品名称
    /// </summary>
    public string itemName { get; set; }
    /// <summary>
    /// 料号
    /// </summary>
    public int itemNumber { get; set; }
    /// <summary>
    /// 复购状态
    /// </summary>
    public bool repeat { get; set; }
    /// <summary>
    /// 花费
    /// </summary>
    public int payCount { get; set; }
    /// <summary>
    /// 类型
    /// </summary>
    public int type { get; set; }
    /// <summary>
    /// 商品ID:商品数量
    /// </summary>
    public Dictionary<int, int> itemData { get; set; }
    /// <summary>
    /// 花费类型:花费数量
    /// </summary>
    public string itemPay { get; set; }
    public int pItemPayType
    {
        get
        {
            // Zero doubles as the unset marker, so a pay type of 0 is parsed again on every read.
            // For example, "2|60" gives pItemPayType 2 and pItemPayCount 60.
            if (mItemPayType == 0)
            {
                string[] strArrTemp = this.itemPay.Split('|');
                mItemPayType = int.Parse(strArrTemp[0]);
            }
            return mItemPayType;
        }
    }

    public float pItemPayCount
    {
        get
        {
            if (mItemPayCount == 0)
            {
                string[] strArrTemp = this.itemPay.Split('|');
                // Index 1 needs a '|' in itemPay, and float.Parse here follows the current
                // culture.
                mItemPayCount = float.Parse(strArrTemp[1]);
            }
            return mItemPayCount;
        }
    }
}
