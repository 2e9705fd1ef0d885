using System.Collections.Generic;

/// <summary>
/// 可升级道具 (id 为道具id) 的当前等级. 各级效果时间在 SEHRoleTimeData 中 name 为该id 的那行,
/// 各级升级花费 (金币) 在 SEHUpgradeData 的同序号行
/// </summary>
public class UpgradeBase
{
    private const int COST_TYPE = 20004;

    public int pCurLevel;
    private int mId;

    public UpgradeBase(int id, int level)
    {
        mId = id;
        pCurLevel = level;
    }

    private int GetKey()
    {
        string name = mId.ToString();
        // Searches by name on every call, and the key is not cached.
        foreach (KeyValuePair<int, SEHRoleTimeData> kv in ConfigDataT<SEHRoleTimeData>.dataMap)
        {
            if (kv.Value.name == name)
            {
                return kv.Key;
            }
        }
        // With no matching row, key 0 is used, so the lookups below need a row 0 or throw
        // KeyNotFoundException.
        return 0;
    }

    public float GetEffectTime()
    {
        return ConfigDataT<SEHRoleTimeData>.dataMap[GetKey()].pLstTime[pCurLevel];
    }

    public int GetMaxLevel()
    {
        // Levels run from 0 to Count-1, so four time entries give a max level of 3.
        return ConfigDataT<SEHRoleTimeData>.dataMap[GetKey()].pLstTime.Count - 1;
    }

    /// <summary>
    /// 从当前等级升一级的花费
    /// </summary>
    public int GetUpCost()
    {
        // Indexed by the current level, so entry 0 is the cost of going from level 0 to 1.
        return ConfigDataT<SEHUpgradeData>.dataMap[GetKey()].pLstUpgrade[pCurLevel];
    }

    public int GetCostType()
    {
        return COST_TYPE;
    }
}
