/// <summary>
/// 角色动画类型，SEHCharacterAni.PlayAni 按此选择 Animator 的触发器
/// </summary>
public enum ESEHAniType
{
    /// <summary>
    /// Members are numbered from 0 in declaration order, so inserting one shifts the int value of
    /// every member after it.
    /// </summary>
    Idle,
    Run,
    Left,
    Right,
    Jump,
    Down,
    HeadBack,
    Die1,
    Die2,
    Die3,
    Drop,
    Drop2,
    SprintStart,
    SprintOver,
    LeftCrash,
    RightCrash,
    JumpStart,
    JumpOver,
    Bonus,
    Victory2,
    Shooting1,
    Shooting2,
    FlyStart,
    FlyOver,
    Start,
}
