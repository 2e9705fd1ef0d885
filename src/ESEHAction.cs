/// <summary>
/// 角色当前的行为状态
/// </summary>
public enum ESEHAction
{
    /// <summary>
    /// None is 0, so an unset ESEHAction field reads as None.
    /// </summary>
    None,       //未开始
    Run,        //奔跑
    Die,        //死亡
    Reborn,     //复活
    Victory,    //胜利
}
