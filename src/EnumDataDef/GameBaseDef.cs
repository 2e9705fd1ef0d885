namespace EnumDataDef
{
    //角色道具名称
    public enum DLPropDataName
    {
        /// <summary>
        /// The items start at 20001. Members with no explicit value take the previous value plus
        /// one.
        /// </summary>
        ownshield = 20001,//盾
        ownmagnet = 20002,//磁铁
        ownsprint = 20003,//超级喷气道具
        owngold = 20004,
        owndiamond = 20005,
        ownenergy = 20006,
        ownboxstar = 20007,
        sdkPayment = 20008,
        ownTotem = 20009,//图腾道具
        u = 20010,
        ownfreereborn = 20011,//免费重生碎片
        ownAward = 20012,
        ownPhoneBill = 20013,
        q = 20014,
        ownEgg = 20015,//彩蛋字母
        phone10Bill = 20016,
        phone30Bill = 20017,
        phone50Bill = 20018,
        phone100Bill = 20019,
        ownDoll = 20020,//英雄之路
        /// <summary>
        /// Gets 20021 from the explicit 20020 above it, and the member after it gets 20022.
        /// </summary>
        jingdong300Bill, // 20021,
        jingdong1000Bill, // 20022,
        h = 20023, //BindPhone
        /// <summary>
        /// The members g through a take 20024 to 20030 in order, following the explicit 20023
        /// above.
        /// </summary>
        g, //20024
        f, //20025
        e, //20026
        d, //20027
        c, //20028
        b, //20029
        a, //20030

        //冰球游戏摇晃星星
        prop_YellowStar=20105,
        prop_OrangeStar = 20106,
        prop_BlueStar = 20107,


    }

    //商店分页
    public enum ShopDetailNumType
    {
        /// <summary>
        /// The tens digit matches the shop number in the member's name: 5x for shop five, 6x for
        /// six, 7x for seven, 8x for eight, 9x for nine, 10x for ten.
        /// </summary>
        FiveReborn = 51, //5号商店重生
        FiveShield = 52,  //5号商店护盾
        FiveFood = 53, //5号商店吃的道具
        FiveLevel = 54,  //跳级

        SixSuperDiamond =     61,        //黄金
        SixGGPackage = 62,       //GG包
        SixMonkeyPackage =63,//6商店战士包246
        SixPetPackage =64,//6商店战士包245

        SixSuperManPackage =65,//6商店战士包244
        SixFeiFeiPackage =66,//6商店战士包243
        SixStupidPackage =67,//6商店战士包226


        SixTeacherPackage = 68,
        SevenTeacherPackage = 71, //7商店老师包502
        SevenGGPackage = 72, //7商店GG包501
        SevenSuperManPackage = 73,//7商店战士包243
        SevenMonkeyPackage = 74,//7商店战士包246

        EightFire1 = 81,         //爆竹图片            //这个是去X图片的历史遗留问题
        EightFire2 = 82,	     //爆竹2
        EightFire3 = 83,		 //爆竹3
        EightFire4 = 84,		//爆竹4
        EightFire5 = 85,		//爆竹5
        EightFire6 = 86,		//爆竹6


        /// <summary>
        /// This member starts with Nnine, not Nine. Lookups by name must use that exact spelling.
        /// </summary>
        NnineCopperStarAward = 91,            //获取铜牌奖励
        NineSilverStarAward = 92,           //获取银牌奖励
        NineGoldStarAward = 93,          //获取金牌奖励

        TenFireFree = 101,  //一张
        FireFreeTwo =102, //两张
        FireFreeThree =103, //3张
        PinkDogFireFree =104, //粉色独角兽

    }

    public enum ReBornState
    {
        /// <summary>
        /// NoFree is zero, so by default a reborn is not free.
        /// </summary>
        NoFree,
        Free
    }

    //现阶段所有商店页面
    public enum XCShopPage
    {
        /// <summary>
        /// Pages start at 1, so zero is not a valid page.
        /// </summary>
        GiftPage = 1,    //礼包页面
        RolePage = 2,    //角色页面
        MoneyPage = 3,   //金币钻石页面
        PowerPage = 4,   //体力页面
        ItemPage = 5,

    }

    //游戏资源活动界面
    public enum DLActivityPage
    {
        Activity01 = 1,//乘车体验在这个游戏中使用过
        Activity02 = 2,
        Activity03 = 3,
        Activity04 = 4,
        Activity05 = 5,
    }

    //商店ui页面
    public enum DLShopPage
    {
        GiftPage = 1,
        RolePage = 2,
        PropPage = 3,
        EnergyPage = 4,
        WeiXinPage = 5,
    }

    //消息tip弹出信息类型
    public enum TipType
    {
        /// <summary>
        /// Confirm is zero. Every member after it has an implicit value, so inserting a member
        /// renumbers all the tips that follow.
        /// </summary>
        Confirm = 0, //确定
        Cancle, //取消
        ConfirmCancle, //确定取消
        Quit,//退出游戏
        LockRole, //角色未解锁
        EndlessMode, //进入无尽模式
        UnAwake,	//程序未唤醒
        Stupid, 	//没钱买道具
        DailyHad, 	//还有玩法没有领取
        Congratulation, //恭喜获得
        HadGet, 	//已领取
        Activity,//活动

        GameInsideBackQuit, //游戏中退出到主菜单
        BuyCancel, //再考虑一下


        ShopPanel,//商店面板
        ToolPanel,//工具面板
        CollectMainPanel,//收藏主面板
    }
}
