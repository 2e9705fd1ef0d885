using UnityEngine;

public enum PropType
{
    /// <summary>
    /// Values are grouped into numbered bands: pickups below 100, road speed and area markers from
    /// 100, sky and trigger points from 110, map points from 130, random and side props from 200,
    /// obstacles and bosses from 250, collectables from 301, facing and boss signals from 1000,
    /// audio from 2000. A new member should go into the band it belongs to.
    /// </summary>
    None = 0,             //默认值
    Coin = 1,             //金币
    /// <summary>
    /// The code is MagentInvisible, but the matching RoleSkills member is Magent. Keep the spelling
    /// as it is so lookups by name still match.
    /// </summary>
    MagentInvisible = 2,  //隐身
    Coin_X2 = 3,          //金币加倍
    Invincible = 4,       //无敌状态
    Acc = 5,              //移动加速
    Score_X2 = 6,         //分数加倍
    Shield = 7,           //吃道具增加的护盾
    DoubleJump = 8,			//人物二段跳
    FlyUp = 9,				//H藤
    Flying = 10,            //气球离子状态
    ToyBall = 11,           //玩具车
    Rocket = 12,            //火箭人道具
    CoinPackage = 13,       //金币包(现在不用了)
    Cannon = 14,            //大炮
    AiSimpleness = 15,      //简易AI
    /// <summary>
    /// The three speed markers must come in a matched set so that a SpeedFix point can bring back
    /// the speed a SpeedDown or SpeedUp point changed.
    /// </summary>
    SpeedDown = 100,        //低速路段
    SpeedUp = 101,          //高速路段
    SpeedFix = 102,         //回归正常速度
    SpaceAirIsland = 103,   //小怪物空战
    SpaceSubway = 104,      //Boss战
    SpaceWall = 105,        //障碍招呼
    SpaceRealWorld = 106,			//现在不用了
    SkyNext = 110,          //切换环境
    SkyDay = 111,           //改为白天
    SkySunset = 112,			//改为夕阳
    SkyNight = 113,			    //改为夜晚
    SkySpecail = 114,		    //专用环境
    SkyRestore = 115,		    //恢复环境
    FinishLevel = 116,      //我需要结束了
    TriggerRoad = 120,  //触发跳路线
    TriggerReborn = 121,  //触发重生
    PointCoin=122,            //金币的点位
    DistancePoint = 130,     //英雄之路 的位置
    RebornPoint = 131,          //重生点
    ClearSkills = 132,				//清除增益道具
    TaskPoint = 133,				//  任务
    GiftPoint = 134,    //提前给礼物
    /// <summary>
    /// This value is also used by another feature, so check every reader before changing what it
    /// means.
    /// </summary>
    SkyPoint = 135,  //背景切换  --->被turtle复用了
    /// <summary>
    /// This value is shared by more than one reward flow, so changing it affects all of them.
    /// </summary>
    RewardPoint = 136,    //奖励的道具  ---被擊殺boss逼空通關獎勵和乘車幫忙妞通關獎勵積木 复用

    DisappearPoint = 137,           //用于缩小map ，让玩家不要看到自己被反复传送
    Hammer = 138,					//物块被锤子砸没

    DisappearPoint5 = 139,			//用于缩小地图,减少Map.距离以内的个数 跟disappear一样
    /// <summary>
    /// The wall side is chosen by the value, and infoID sets the order of collision points; 140 and
    /// 141 are mirror images of each other.
    /// </summary>
    DoubleSidedWall01 = 140,		//双面墙  该墙的正面可以依次碰撞，背面不能碰撞, infoID:第几个碰撞的点
    DoubleSidedWall02 = 141,		//双面墙  该墙的背面可以依次碰撞，正面不能碰撞, infoID:第几个碰撞的点

    TaskCleanPoint = 142, //商城内清除被触发的任务
    DisappearPointN = 143, //随机消除
    RandomProp = 200,       //随机道具
    Cloud = 201,			//可以把云消失
    OutASide = 202,		//A模式下的内部道具
    OutBSide = 203,		//B模式下的内部道具
    OtherASide = 204,	//A模式下的外部道具
    OtherBSide = 205,	//B模式下的外部道具
    UIDisaaper = 206,
    WingmanProp = 207,  //触发僚机

    //警车
    EmptyProp = 230,
    MagentProp = 231,
    NormaUI = 232,
    BossUI = 233,
    RoadCut = 234,

    ShieldProp = 235,      //吃道具增加的护盾
    /// <summary>
    /// Fires the reborn point for the player and the wingman together, so both reach the ground at
    /// the same moment when the mode changes.
    /// </summary>
    TriggerRebornAll = 236,//只触发玩家和僚机的重生点  --->用于ab模式切换时，两者同时出地面
    /// <summary>
    /// Possible infoID values are 0 for ground, 1 to 3 for air heights, and 4 for a random one of
    /// these.
    /// </summary>
    AchievementProp = 240, //试炼之地成就道具 infoID:出现位置：0-地面，1-空中1，2-空中2，3-空中3, 4-任意中的随机
    FlightProp = 241,            //气球离子状态
    SetSky = 242,           //设置背景

    ObstacleFan = 250,     //障碍物风车
    ObstacleRobot1 = 251,  //障碍物机器人
    ObstacleRobot2 = 252,
    ObstacleRobot3 = 253,

    WeaponIn = 254,  //淡出使用武器
    WeaponOut = 255,//淡入武器

    CallBoss = 256,  //有boss的金币包，消除时出boss
    CallBoss2 = 257,
    CallBoss3 = 258,

    ObstacleCrab = 259,    //障碍物巨蟹

    ActionPlayAni=260,

    /// <summary>
    /// dinfo gives the direction: 1 left, 2 right, 3 up, 4 down.
    /// </summary>
    WayPoint = 261,         // dinfo 1 左 2 右  3 上 4 下， 

    Card01 = 301,    //卡片
    Card02 = 302,
    Card03 = 303,
    Card04 = 304,
    Card05 = 305,

    Egg01 = 306,
    Egg02 = 307,
    Egg03 = 308,

    Fruit = 309,
    Watermelon = 310,
    Cherry = 311,
    Banana = 312,
    Lemon = 313,
    Strawberry = 314,

    Knowledge = 315,  //识字道具
    ScenePlane = 316,  //非正式灯塔比赛场景中的跳伞者

    /// <summary>
    /// Direction values start at 1000 so they never clash with placeable prop codes.
    /// </summary>
    Right = 1000,         //吃道具面朝的方向
    Left = 1001,
    Up = 1002,
    Down = 1003,
    MonsterHit = 1004,        //奔跑的角色碰撞到障碍物
    BossUp = 1005,              //boss出场Boss上升
    BossAim = 1006,              //bossAim有Aim
    BossForbidden = 1007,   //Boss未出，不能发射Aim

    /// <summary>
    /// Audio cues start at 2000, outside the range of placeable objects.
    /// </summary>
    BgMusicCommon = 2000,		//背景音乐
    BgMusicMonster = 2001,	   //背景音乐 Boss
    BgMusicDungeon = 2002,	 //背景音乐 地牢 提升速度
    Enviroment = 2003,		//吃道具伴随的环境音

    Chase = 3000,        //函数追踪标记
}
