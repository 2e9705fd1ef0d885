/*
 * Config row pairing a name with a '|'-separated time string that is parsed once into a float list
 * and cached.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class SEHRoleTimeData : ConfigDataT<SEHRoleTimeData>
{
    private static readonly string CONFIG_PATH = "Data/XML/SEH/SEHRoleTimeData";
    public static readonly string fileName = CONFIG_PATH;

    /// <summary>
    /// Null until pLstTime is first read.
    /// </summary>
    List<float> mLstTime;

    //节奏	节奏枚举	开局速度下限	开局速度上限	开局第二场景时间(秒)	第三场景时间(秒)
    public string name { get; set; }

    public string time { get; set; }
    public List<float> pLstTime
    {
        get
        {
            if (mLstTime == null)
            {
                string[] strArrTemp = this.time.Split('|');
                float[] fArrTemp = new float[strArrTemp.Length];
                for (int i = 0; i < strArrTemp.Length; i++)
                {
                    // Invariant culture keeps '.' as the decimal point on every device, so
                    // "2.5|10" parses to [2.5, 10].
                    fArrTemp[i] = float.Parse(strArrTemp[i], System.Globalization.CultureInfo.InvariantCulture);
                }
                mLstTime = new List<float>(fArrTemp);
            }
            return mLstTime;
        }
    }
}
