namespace EnumDataDef
{

    public enum GameOtherInfo
    {
        /// <summary>
        /// The codes are grouped in tens by topic, so related codes share a prefix; the Ob codes
        /// from 3201 form their own group.
        /// </summary>
        KillMaster = 3002,//杀怪王

        LessBlood = 3011,//英雄扣血

        RoleDeath = 3021,//英雄死亡

        PropUpdate = 3031,//道具倒计时

        RunDistance = 3040,//快结束时跑动的距离

        RoleAppear = 3041,//英雄出现

        BounsGroup = 3081,//组消除

        BossAppear = 3090,//Boss将驾临

        /// <summary>
        /// BossHd and BossDead are consecutive, so code that reads a range of boss codes includes
        /// both.
        /// </summary>
        BossHd = 3100,    //Boss血量

        BossDead = 3101,//Boss死亡

        TaskAppear = 3110,//火箭将驾临

        ModeBarInfo = 3120,//进度条信息

        BarInfo = 3121,//进度条综合信息

        TaskInfo = 3122,//任务关进度条信息

        PropInfo = 3123,//显示进度条内部道具

        /// <summary>
        /// 3124 is skipped, so code that walks a numeric range of bar codes must not assume the
        /// values run without gaps.
        /// </summary>
        FirstBarInfo = 3125,//第一层进度条（移动距离）

        SecondBarInfo = 3126,//第二层进度条（斩杀怪兽）

        ScoreOb = 3201,

        SilverStarOb = 3202,

        GoldStarOb = 3203,

        KillMasterOb = 3204,

        DestroyOb = 3208,

        GoldCoinOb = 3213,

        BalloonOb = 3214,

        SilverCoinOb = 3215,
    }

}
