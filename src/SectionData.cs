/*
 * Holds road and level configuration tables and the active list of road IDs, LevelScene, that the
 * section logic walks through. Init_0 takes the road, chain, unit and path tables from
 * CfgCollectorManager. Init takes the level table, randomly picks a level configuration by level
 * number and parses its Grammar into OriginalLevelScene, with LevelScene as a copy. The ChangeTo
 * methods replace LevelScene for special sections and RecoverLevelScene returns to the original.
 * Most getters index LevelScene by position, look that road ID up in RoadIDScene and parse or
 * split one of its fields, so Init_0 and Init must both have run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class SectionData
{
    #region Dictionary Return

    /// <summary>
    /// Keyed by the decimal text of a numeric level ID, for example "10301"; filled only by Init.
    /// </summary>
    public Dictionary<string, LevelIDData> LevelIDScene = new Dictionary<string, LevelIDData>();

    public Dictionary<string, RoadIDData> RoadIDScene = new Dictionary<string, RoadIDData>();
    /// <summary>
    /// Keyed by a road ID from LevelScene; each list is cycled through by
    /// GetLevelFilter_RoadIDScene_Chain.
    /// </summary>
    public Dictionary<string, List<string>> RoadChainScene = new Dictionary<string, List<string>>();

    public Dictionary<string, UnitInfoDetail> UnitInfoScene = new Dictionary<string, UnitInfoDetail>(); //道路信息
    public Dictionary<string, UnitPathData> UnitPathScene = new Dictionary<string, UnitPathData>();      //道路路径
    public Dictionary<string, UnitInfoDetail> MainUnitInfoScene = new Dictionary<string, UnitInfoDetail>();

    #endregion

    #region Section Data

    //关卡的主要数据结构

    public List<string> LevelScene;
    /// <summary>
    /// Set only by Init; LevelScene starts as a copy of it and RecoverLevelScene points back to it.
    /// </summary>
    public List<string> OriginalLevelScene;

    #endregion

    private static SectionData mInstance = null;

    public static SectionData Instance
    {
        // Created on first access; this class is not a MonoBehaviour.
        get
        {
            if (mInstance == null)
            {
                mInstance = new SectionData();
            }

            return mInstance;
        }
    }

    #region Init

    public void Init_0()
    {
        CfgCollectorManager pInstance = CfgCollectorManager.Instance;
        RoadIDScene = pInstance.pRoadIDEditor;
        RoadChainScene = pInstance.pRoadChainEditor;
        UnitInfoScene = pInstance.pUnitRoadEditor;
        UnitPathScene = pInstance.pUnitPathEditor;
        MainUnitInfoScene = pInstance.pMainUnitRoadEditor;
    }

    public void Init(int level = 0)
    {
        CfgCollectorManager pInstance = CfgCollectorManager.Instance;
        //全部Level数据
        LevelIDScene = pInstance.pLevelEditor;

        //初始化Level
        if (level == 0)
        {
            // The ID is drawn between 10001 and 10021 with no ContainsKey check, so the drawn key
            // must exist, otherwise the dictionary indexer throws KeyNotFoundException.
            int index = RandomHelper.GetRandom(10001, 10021);

            Debug.LogFormat("LCID=" + index);
            OriginalLevelScene = GetLevelListScene(LevelIDScene[index.ToString()].Grammar);
        }
        else
        {
            // For example, level 3 gives index (103 * 100) + 1 = 10301 and end 10300 + 31 = 10331.
            // If the drawn ID is missing, the level falls back to 10301, which must exist.
            int index = (100 + level) * 100 + 1;
            int end = ((100 + level) * 100) + 30 + 1;
            int curID = RandomHelper.GetRandom(index, end);

            //策划配置不够，故对ID进行随机调整~广度的时候选择方式不同
            if (LevelIDScene.ContainsKey(curID.ToString()))
            {
                Debug.LogFormat("LCID=" + curID);
                OriginalLevelScene = GetLevelListScene(LevelIDScene[curID.ToString()].Grammar);
            }
            else
            {
                Debug.LogFormat("LCID=" + index);
                OriginalLevelScene = GetLevelListScene(LevelIDScene[index.ToString()].Grammar);
            }
        }

        // A copy is made so that changes to LevelScene leave OriginalLevelScene intact.
        LevelScene = new List<string>(OriginalLevelScene);
    }

    public void ChangeLevelScene(List<string> _levelscene)
    {
        LevelScene = _levelscene;
    }

    #endregion

    #region Change Levelscene

    const int NormalLevel = 0;

    const int SkyLevel = 1;
    const int SubwayLevel = 2;
    const int WaterLevel = 3;

    public void ChangeToSkySection(int level = 91, int baseData = 0)
    {
        SetLevelScene_WithBaseData(level, baseData);
    }

    public void ChangeToSubwaySection(int level = 92, int baseData = 0)
    {
        SetLevelScene_WithBaseData(level, baseData);
    }

    public void ChangeToWaterSection(int level = 93, int baseData = 0)
    {
        SetLevelScene_WithBaseData(level, baseData);
    }

    /// <summary>
    /// LevelIDScene is read here, so Init must have run. A nonzero baseData selects that exact
    /// level ID; zero draws one from the level's range.
    /// </summary>
    void SetLevelScene_WithBaseData(int level, int baseData)
    {
        //无论切换什么关卡，都涉及了角色、摄像机、天空盒，一般来说只要不是一个级别的切换，角色就会被拔出地面，所以一定会有角色的动作过程处理
        if (baseData != 0)
        {
            LevelScene = GetLevelListScene(LevelIDScene[baseData.ToString()].Grammar);
        }
        else
        {
            SetLevelScene_Level(level);
        }
    }

    private void SetLevelScene_Level(int level)
    {
        // For example, level 91 gives index (191 * 100) + 1 = 19101 and end 19100 + 11 = 19111. A
        // missing random ID falls back to 19101.
        int index = (100 + level) * 100 + 1;
        int end = ((100 + level) * 100) + 10 + 1;
        int curID = RandomHelper.GetRandom(index, end);

        if (LevelIDScene.ContainsKey(curID.ToString()))
        {

            LevelScene = GetLevelListScene(LevelIDScene[curID.ToString()].Grammar);
        }
        else
        {
            LevelScene = GetLevelListScene(LevelIDScene[index.ToString()].Grammar);
        }
    }

    public void RecoverLevelScene()
    {
        // Assigns the same list instance rather than a copy, unlike Init, so both fields then
        // refer to one list.
        LevelScene = OriginalLevelScene;
    }

    #endregion

    public UnitInfoDetail GetUnitInfoDetail_Key(string key)
    {
        return UnitInfoScene[key];
    }

    public UnitInfoDetail GetUnitInfoDetail(int curLevelList, int curRoadIDList)
    {
        // Resolution chain: LevelScene position, then road ID, then that road's pDList, then the
        // unit key at curRoadIDList, then the UnitInfoDetail.
        return UnitInfoScene[RoadIDScene[LevelScene[curLevelList]].pDList()[curRoadIDList]];
    }

    public UnitInfoDetail GetUnitInfoDetail_Split(string RoadIDSceneDList, int curRoadIDList)
    {
        // The string holds '|'-separated unit keys, and curRoadIDList selects one of them after
        // splitting.
        return UnitInfoScene[RoadIDSceneDList.Split('|')[curRoadIDList]];
    }

    public int GetRoadMode(int curLevelList)
    {
        // The Mode field is stored as text; int.Parse throws FormatException if it is not a whole
        // number.
        return int.Parse(RoadIDScene[LevelScene[curLevelList]].Mode);
    }

    public string GetRoadIDKey(int curLevelList)
    {
        return LevelScene[curLevelList];
    }

    public int GetTask(int curLevelList)
    {
        //道路任务
        return int.Parse(RoadIDScene[LevelScene[curLevelList]].Task);
    }

    public int GetTaskCount(int curLevelList)
    {
        return int.Parse(RoadIDScene[LevelScene[curLevelList]].TaskCount);
    }

    //Level路线+道路ID
    public string[] GetRoadIDSceneSplit(int curLevelList)
    {
        // The Group field is split on '*'.
        return RoadIDScene[LevelScene[curLevelList]].Group.Split('*');
    }

    public string GetUnitPathScene_Path(string CID)
    {
        return UnitPathScene[CID].Path;
    }

    public int GetRoadIDListCount(int curLevelList)
    {
        return RoadIDScene[LevelScene[curLevelList]].pDList().Count;
    }

    public int GetLevelSceneCount()
    {
        // Returns the last valid index, not the count; for example 5 entries give 4.
        // GetLevelSceneLength returns the count itself.
        return LevelScene.Count - 1;
    }

    /// <summary>
    /// 返回选中的道路ID
    /// </summary>
    /// <param name="randroad"></param>
    /// <returns></returns>
    /// 
    public string GetLevelFilter_RoadIDScene(List<string> randroad)
    {
        string finalCID = GetLevelFilter(randroad);
        return RoadIDScene[finalCID].DList;
    }

    public string GetLevelFilter_RoadIDScene_Chain(int curLevelList, ref int chain)
    {
        List<string> curchain = RoadChainScene[LevelScene[curLevelList]];
        // Wraps around the chain. For example, with 3 entries and chain 4 it picks index 1 and
        // leaves chain at 5; an empty chain list would make the modulo throw
        // DivideByZeroException.
        int index = chain % curchain.Count;
        chain++;
        return RoadIDScene[curchain[index]].DList;
    }

    public string GetLevelFilter_RoadIDScene_Except(List<string> randroad, ref string exceptID)
    {
        string finalCID = GetLevelFilter_Except(randroad, exceptID);
        // The chosen ID is written back, so the next call with the same variable will not repeat
        // it immediately.
        exceptID = finalCID;
        return RoadIDScene[finalCID].DList;
    }

    #region 记录滚动章节

    //关联播放章节用
    int curSectionStyle;

    public void SetSectionStyle(int sectionStyle)
    {
        curSectionStyle = sectionStyle;
    }

    public void UpSectionPlayerData()
    {
        RCPlayerData player = RCPlayerData.Instance;
        switch (curSectionStyle)
        {
            case 0:
                player.pSection++;

                // Each counter wraps to 0 on reaching the current LevelScene length. For example,
                // with 5 entries, 4 advances to 5 and is reset to 0. A style outside 0 to 2 only
                // saves.
                if (player.pSection >= LevelScene.Count)
                {
                    player.pSection = 0;
                }
                break;
            case 1:
                player.pSpaceSection++;

                if (player.pSpaceSection >= LevelScene.Count)
                {
                    player.pSpaceSection = 0;
                }
                break;
            case 2:
                player.pSubwaySection++;

                if (player.pSubwaySection >= LevelScene.Count)
                {
                    player.pSubwaySection = 0;
                }
                break;
        }

        player.Save();
    }


    #endregion

    #region 通用逻辑接口 Command CommonLevel 到 Subway

    public int GetLevelSceneLength()
    {
        return LevelScene.Count;
    }
    #endregion

    #region 逻辑Filter ID

    /// <summary>
    /// 将 string 0|1|5 转化为 List
    /// 原样返回一个 List
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public List<string> GetLevelListScene(string str)
    {
        // Wraps GameEditorData.GetGrammar's result in a new list, so callers may modify the result
        // without affecting that source.
        return new List<string>(GameEditorData.GetGrammar(str));
    }


    /// <summary>
    /// 返回选中的道路ID
    /// 选择策略：随机选择
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public string GetLevelFilter(List<string> list)
    {
        return list[RandomHelper.GetRandom(0, list.Count)];
    }

    /// <summary>
    /// 返回选中的道路ID
    /// 选择策略：除某道路外随机选择
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public string GetLevelFilter_Except(List<string> list, string exceptID)
    {
        List<string> temp = new List<string>();

        //过滤
        foreach (string str in list)
        {
            // Every entry equal to exceptID is removed, not only the first one.
            if (!str.Equals(exceptID))
            {
                temp.Add(str);
            }
        }

        // The input needs at least one ID different from exceptID; otherwise temp is empty and
        // indexing it throws ArgumentOutOfRangeException.
        return temp[RandomHelper.GetRandom(0, temp.Count)];
    }


    #endregion
}
