namespace EnumDataDef
{
    public enum MSRoadType
    {
        /// <summary>
        /// None is zero, meaning no road. The other road types are numbered implicitly from 1.
        /// </summary>
        None = 0,//没有路
        Normal,	//常规路
        CycleRole,//循环路（角色通过或失败）
        UseForCycle,//循环路（走完所有）
        ForeverCycle,
        StartBreakCycle,//序章中的打段车
        InGameBreakCycle,//关卡中的打段车
        SuperA,//A超级路
        SuperB,//b 超级路
        GASRoad,//加油跑酷地图
        ProgramRoad,//程序出道
        ProgramRoadRandom,//程序生道路的随机格式
    }

    public enum MSPropName
    {
        /// <summary>
        /// The small values 1 to 3 are basic props. The rest reuse the 200xx numbering used by
        /// DLPropDataName, and some numbers overlap with it, so check which enum a value belongs to
        /// before treating it as one.
        /// </summary>
        Shield = 1,       //护盾
        Magnet = 2,		//磁铁
        Sprint = 3,       //超级喷气道具
        ARPoint = 20023,//AR道具
        Coin = 20026,//金币
        Energy = 20111,//摇晃获取体力
        Finish = 20115,//跑酷片段结束
        Start = 20116,//跑酷片段开始
        StartBoss = 20117,//跑酷BOSSS片段开始
        FinishBoss = 20118,//跑酷BOSSS片段结束
        GasStation = 20119,//跑酷加油片段
        CalRoadStart = 20120,//统计路程开始
        CalRoadStop = 20121,//统计路程停止
        CalRoadRestart = 20122,//统计路程继续
    }

    //页面类型
    public enum MSShopPage
    {
        /// <summary>
        /// Pages start at 1.
        /// </summary>
        GiftPage = 1,    //礼包页面
        RolePage = 2,    //角色页面
        PropPage = 3,   //金币钻石页面
        PowerPage = 4,   //体力页面
    }

    public enum MSAnimState
    {
        /// <summary>
        /// None is zero, so an uninitialised state shows no animation.
        /// </summary>
        None = 0,
        Normal = 1,
        TurnLeft = 2,
        TurnRight = 3,
        Idle = 4,
        Drive = 5,
        Crash = 6,
        SprintStart = 7,
        JumpStart = 8,
        Die = 9,
    }
}
