//角色动作
public enum ECharacterMotion
{
    /// <summary>
    /// Zero is the default, so an unset ECharacterMotion field reads as None.
    /// </summary>
    None = 0,
    Born = 1,
    Stand = 2,
    Run = 3,
    Ropeing = 4,
    Jump = 5,
    Drop = 6,
    Jump2nd = 7,
    Drop2nd = 8,
    SwimmingDrop = 9,
    SwimmingRise = 10,
    ElasticWall = 11,
    ElasticWallJump = 12,
    ElasticBed = 13,
    Slide = 14,
    Climb = 15,
    Die = 16,
    Win = 17,
    LeftWall = 18,
    RightWall = 19,
    Reborn = 20,
}

//输入按键
public enum EInputKey
{
    /// <summary>
    /// Zero means no key, and the handled keys run from 1 to 4.
    /// </summary>
    None = 0,
    Left = 1,
    Right = 2,
    Jump = 3,
    Stop = 4,
}

/// <summary>
/// Only None and Climb exist, with None at 0 as the default.
/// </summary>
public enum EPATHING_TYPE
{
    None = 0,
    Climb = 1,
}

//角色技能
public enum RoleSkills
{
    None = 0,
    Magent = 1,
    Invincible = 2,
    Coin_X2 = 3,
    Acc = 4,
    Score_X2 = 5,
    Shield = 6,
    DoubleJump = 7,
    Stop = 8,
    Jump_18 = 9,   //角色二段跳技能
}

/// <summary>
/// Idle is 0, so an uninitialized AniAnimationType reads as Idle.
/// </summary>
public enum AniAnimationType
{
    Idle = 0,
    Action = 1,
}
