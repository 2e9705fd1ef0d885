/*
 * Config row for random road generation. Its roadId text, a '|'-separated list of road IDs, is
 * split into a string list on first read and then cached.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class SEHCreateRoadData : ConfigDataT<SEHCreateRoadData>
{
    private static readonly string CONFIG_PATH = "Data/XML/SEH/SEHCreateRoadData";
    public static readonly string fileName = CONFIG_PATH;

    public List<string> mLstRoadId;

    //randomID	是否独立配置	随机种类(起点，终点，中间)	随机地码ID(进库去重，但是如果是起点和终点，则不受限制)

    /// <summary>
    /// randomID
    /// </summary>
    public int id { get; set; }
    /// <summary>
    /// 是否独立配置
    /// </summary>
    public int isConfig { get; set; }
    /// <summary>
    /// 随机种类
    /// </summary>
    public int type { get; set; }
    /// <summary>
    /// 随机地码ID
    /// </summary>
    public string roadId { get; set; }
    public List<string> pLstRoadId
    {
        get
        {
            // The list is cached after the first split, so later changes to roadId are not
            // reflected. For example, "101|102|103" yields three entries.
            if (mLstRoadId == null)
            {
                string[] strArrTemp = this.roadId.Split('|');
                mLstRoadId = new List<string>(strArrTemp);
            }
            return mLstRoadId;
        }
    }
}
