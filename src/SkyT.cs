using UnityEngine;

public enum SkyStyle
{
    /// <summary>
    /// Special is 10, with a gap after Grass, so new styles can be added at 6 to 9.
    /// </summary>
    City=0,		    //城市
    DL=1,      //城市灰磨
    GF=2,		   //古风
    TK=3,		   //太空
    NewCity=4,   //新城市
    Grass = 5,
    Special = 10, //特殊
}

public enum SkyStyleID
{
    /// <summary>
    /// Day is zero, the default for a new field.
    /// </summary>
    Day = 0,
    Sunset = 1,
    Night = 2,
    Dungeon = 3,
    NoReward = 4,
    Seaside=5,
    Award=6  //改为奖励日白天地图
}
