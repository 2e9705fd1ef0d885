namespace EnumDataDef
{
    /// <summary>
    /// 不放在成就列表里的特殊成就类型，值是 RCPlayerData.GetAchieveBase 的成就类型
    /// </summary>
    public enum DifferenceData
    {
        DayFinishGuide = 2,     //每日完成引导
    }
}
