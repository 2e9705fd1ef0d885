namespace EnumDataDef
{
    public enum EndlessTaskType
    {
        /// <summary>
        /// Starts at 1, so the following members are 2 up to Score at 14. Zero is not a valid task
        /// type.
        /// </summary>
        MonsterKill = 1,//杀怪任务
        Jump,//跳跃任务
        DoubleJump,//二段跳
        MagnetCnt,//吸铁石
        GrowBigCnt,//变大道具
        SprintCnt,//冲刺道具
        ObDestroy,//破坏障碍物
        Bouns,//捡水果
        BalloonGain,//捡气球
        Distance,//收集距离
        GoldenStar,//获取金牌
        SilverStar,//获取银牌
        CopperStar,//获取铜牌
        Score//无尽模式积分
    }
}
