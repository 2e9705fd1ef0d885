using UnityEngine;

/// <summary>
/// Leaderboard row configuration loaded from the RankData XML. Entry 0 is overwritten at run time
/// with the player's row.
/// </summary>
public class RankData : ConfigDataT<RankData>
{
    /// <summary>
    /// Resource path of the XML this table loads from.
    /// </summary>
    public static readonly string fileName = "Data/XML/RCXML/RankData";
    /// <summary>
    /// 刷新排名的内容：随机名称与分数
    /// </summary>
    public int upMul
    {
        get;
        set;
    }
    /// <summary>
    /// 分数上限
    /// </summary>
    public int upMaxScore
    {
        get;
        set;
    }
    /// <summary>
    /// 分数下限
    /// </summary>
    public int upMinScore
    {
        get;
        set;
    }
    /// <summary>
    /// 基础分数
    /// </summary>
    public int baseScore
    {
        get;
        set;
    }
    /// <summary>
    /// 段位
    /// </summary>
    public int ranking
    {
        get;
        set;
    }
    /// <summary>
    /// id
    /// </summary>
    public int id
    {
        get;
        set;
    }
    /// <summary>
    /// 头像
    /// </summary>
    public string headIcon
    {
        get;
        set;
    }
    /// <summary>
    /// 名称
    /// </summary>
    public string name
    {
        get;
        set;
    }
}
