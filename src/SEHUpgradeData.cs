/*
 * Config row whose upgrade text, a '|'-separated list of integer costs, is split and parsed into
 * an int list on the first read of pLstUpgrade and then cached.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class SEHUpgradeData : ConfigDataT<SEHUpgradeData>
{
    private static readonly string CONFIG_PATH = "Data/XML/SEH/SEHUpgradeData";
    public static readonly string fileName = CONFIG_PATH;

    List<int> mLstUpgrade = null;

    //消耗表	武器消耗
    public string upgrade { get; set; }
    public List<int> pLstUpgrade
    {
        get
        {
            if (mLstUpgrade == null)
            {
                string[] strArrTemp = this.upgrade.Split('|');
                int[] fArrTemp = new int[strArrTemp.Length];
                for (int i = 0; i < strArrTemp.Length; i++)
                {
                    // An empty entry, such as the one in "10||20", makes int.Parse throw.
                    fArrTemp[i] = int.Parse(strArrTemp[i]);
                }
                mLstUpgrade = new List<int>(fArrTemp);
            }
            return mLstUpgrade;
        }
    }

}
