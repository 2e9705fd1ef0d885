/*
 * Config row for a scene: its id plus two '|'-separated number strings, road-change times and
 * player distance additions. Each string is parsed into a float list on first access and cached in
 * its own field.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class SEHSceneData : ConfigDataT<SEHSceneData>
{
    private static readonly string CONFIG_PATH = "Data/XML/SEH/SEHSceneData";
    public static readonly string fileName = CONFIG_PATH;

    List<float> mLstChangeRoadTime;
    List<float> mLstPlayerAddDis;

    //   场景ID	切换地码时间	切换地码修改玩家速度	道路切换完成后修改游戏列表速度
    public int id { get; set; }

    public string changeRoadTime { get; set; }
    public List<float> pLstChangeRoadTime
    {
        get
        {
            // Parsed once. For example, with a '.' decimal culture, "1.5|3" becomes [1.5, 3], and
            // later reads return the same list instance.
            if (mLstChangeRoadTime == null)
            {
                string[] strArrTemp = this.changeRoadTime.Split('|');
                float[] fArrTemp = new float[strArrTemp.Length];
                for (int i = 0; i < strArrTemp.Length; i++)
                {
                    // float.Parse without a culture argument uses the current culture, so the
                    // decimal separator the config needs depends on the device locale.
                    fArrTemp[i] = float.Parse(strArrTemp[i]);
                }
                mLstChangeRoadTime = new List<float>(fArrTemp);
            }
            return mLstChangeRoadTime;
        }
    }

    public string playerAddDis { get; set; }
    public List<float> pLstPlayerAddDis
    {
        get
        {
            if (mLstPlayerAddDis == null)
            {
                string[] strArrTemp = this.playerAddDis.Split('|');
                float[] fArrTemp = new float[strArrTemp.Length];
                for (int i = 0; i < strArrTemp.Length; i++)
                {
                    fArrTemp[i] = float.Parse(strArrTemp[i]);
                }
                mLstPlayerAddDis = new List<float>(fArrTemp);
            }
            return mLstPlayerAddDis;
        }
    }
}
