using System.Collections.Generic;

/// <summary>
/// 一个路段单元: 其中的路面和道具 (Data, 路面在前) 以及道具组 (DataGroup)
/// </summary>
public class UnitInfoDetail
{
    public List<UnitInfoData> Data = new List<UnitInfoData>();
    public List<UnitInfoDataGroup> DataGroup = new List<UnitInfoDataGroup>();

    private List<UnitInfoData> mRoadList;

    /// <summary>
    /// 从 Data 中挑出路面 (只做一次), 由 GetRoadList 返回
    /// </summary>
    public void GetUnitList()
    {
        if (mRoadList != null)
        {
            return;
        }
        mRoadList = new List<UnitInfoData>();
        foreach (UnitInfoData data in Data)
        {
            if (string.Compare(data.CID, GameEditorData.RoadDetailMaxID) < 0)
            {
                mRoadList.Add(data);
            }
        }
    }

    public List<UnitInfoData> GetRoadList()
    {
        return mRoadList;
    }
}
