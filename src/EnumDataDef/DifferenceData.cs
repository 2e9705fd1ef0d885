namespace EnumDataDef
{
    /// <summary>
    /// 不在一局结束时统计的特殊成就类型，值是 RCPlayerData.GetAchieveBase 的成就类型 (RCAchieveData 的 id)
    /// </summary>
    public enum DifferenceData
    {
        DayFinishGuide = 0,     //每日完成引导: 成就 0, 目标为 1
    }
}
