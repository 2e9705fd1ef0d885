/*
 * Config row holding a role's starting and maximum values for magnet, shield, point and gold. Each
 * value arrives as a '|'-separated string of integers. Each initial/max property pair shares one
 * lazily built list, so whichever of the pair is read first parses the string and the other reuses
 * it. The initial property returns element 0 and the max property returns element 1, so every such
 * string needs at least two entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class SEHRoleData : ConfigDataT<SEHRoleData>
{
    private static readonly string CONFIG_PATH = "Data/XML/SEH/SEHRoleData";
    public static readonly string fileName = CONFIG_PATH;

    /// <summary>
    /// One cache per string field; null means that string has not been parsed yet.
    /// </summary>
    List<int> mLstMagnet = null;
    List<int> mLstShield = null;
    List<int> mLstPoint = null;
    List<int> mLstGold = null;

    //roleName	磁铁	护盾	初始计步器	起始积分
    public string roleName { get; set; }
    /// <summary>
    /// 磁铁时间
    /// </summary>
    public string magnet { get; set; }
    /// <summary>
    /// Example: magnet "5|30" parses to [5, 30], so initialMagnet is 5 and maxMagnet is 30.
    /// </summary>
    public int initialMagnet
    {
        get
        {
            // Only the first read of either magnet property parses the string; edits to magnet
            // after that are not seen by either property.
            if (mLstMagnet == null)
            {
                string[] strArrTemp = this.magnet.Split('|');
                int[] fArrTemp = new int[strArrTemp.Length];
                for (int i = 0; i < strArrTemp.Length; i++)
                {
                    // int.Parse throws on empty or non-numeric text, so a trailing '|' such as in
                    // "5|30|" fails here.
                    fArrTemp[i] = int.Parse(strArrTemp[i]);
                }
                mLstMagnet = new List<int>(fArrTemp);
            }
            // Index 0 is the starting value, so a string without '|' still works here but not for
            // maxMagnet.
            return mLstMagnet[0];
        }
    }
    public int maxMagnet
    {
        get
        {
            if (mLstMagnet == null)
            {
                string[] strArrTemp = this.magnet.Split('|');
                int[] fArrTemp = new int[strArrTemp.Length];
                for (int i = 0; i < strArrTemp.Length; i++)
                {
                    fArrTemp[i] = int.Parse(strArrTemp[i]);
                }
                mLstMagnet = new List<int>(fArrTemp);
            }
            // Index 1 requires at least two entries; otherwise the list indexer throws
            // ArgumentOutOfRangeException.
            return mLstMagnet[1];
        }
    }
    /// <summary>
    /// 护盾超时
    /// </summary>
    public string shield { get; set; }
    /// <summary>
    /// Same parse-and-cache pattern as the magnet pair, applied to shield and shared with
    /// maxShield.
    /// </summary>
    public int initialShield
    {
        get
        {
            if (mLstShield == null)
            {
                string[] strArrTemp = this.shield.Split('|');
                int[] fArrTemp = new int[strArrTemp.Length];
                for (int i = 0; i < strArrTemp.Length; i++)
                {
                    fArrTemp[i] = int.Parse(strArrTemp[i]);
                }
                mLstShield = new List<int>(fArrTemp);
            }
            return mLstShield[0];
        }
    }
    public int maxShield
    {
        get
        {
            if (mLstShield == null)
            {
                string[] strArrTemp = this.shield.Split('|');
                int[] fArrTemp = new int[strArrTemp.Length];
                for (int i = 0; i < strArrTemp.Length; i++)
                {
                    fArrTemp[i] = int.Parse(strArrTemp[i]);
                }
                mLstShield = new List<int>(fArrTemp);
            }
            return mLstShield[1];
        }
    }
    /// <summary>
    /// 计步器超时
    /// </summary>
    public string point { get; set; }
    /// <summary>
    /// Same pattern for point. For example, "0|100" gives initialPoint 0 and maxPoint 100.
    /// </summary>
    public int initialPoint
    {
        get
        {
            if (mLstPoint == null)
            {
                string[] strArrTemp = this.point.Split('|');
                int[] fArrTemp = new int[strArrTemp.Length];
                for (int i = 0; i < strArrTemp.Length; i++)
                {
                    fArrTemp[i] = int.Parse(strArrTemp[i]);
                }
                mLstPoint = new List<int>(fArrTemp);
            }
            return mLstPoint[0];
        }
    }
    public int maxPoint
    {
        get
        {
            if (mLstPoint == null)
            {
                string[] strArrTemp = this.point.Split('|');
                int[] fArrTemp = new int[strArrTemp.Length];
                for (int i = 0; i < strArrTemp.Length; i++)
                {
                    fArrTemp[i] = int.Parse(strArrTemp[i]);
                }
                mLstPoint = new List<int>(fArrTemp);
            }
            return mLstPoint[1];
        }
    }
    /// <summary>
    /// 金币
    /// </summary>
    public string gold { get; set; }
    /// <summary>
    /// Same pattern for gold, with the cached list shared with maxGold.
    /// </summary>
    public int initialGold
    {
        get
        {
            if (mLstGold == null)
            {
                string[] strArrTemp = this.gold.Split('|');
                int[] fArrTemp = new int[strArrTemp.Length];
                for (int i = 0; i < strArrTemp.Length; i++)
                {
                    fArrTemp[i] = int.Parse(strArrTemp[i]);
                }
                mLstGold = new List<int>(fArrTemp);
            }
            return mLstGold[0];
        }
    }
    public int maxGold
    {
        get
        {
            if (mLstGold == null)
            {
                string[] strArrTemp = this.gold.Split('|');
                int[] fArrTemp = new int[strArrTemp.Length];
                for (int i = 0; i < strArrTemp.Length; i++)
                {
                    fArrTemp[i] = int.Parse(strArrTemp[i]);
                }
                mLstGold = new List<int>(fArrTemp);
            }
            return mLstGold[1];
        }
    }
}
