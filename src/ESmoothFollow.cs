/// <summary>
/// 跟随摄像机的状态
/// </summary>
public enum ESmoothFollow
{
    /// <summary>
    /// None is the zero value and therefore the default state.
    /// </summary>
    None,           //正常跟随
    PullFar,        //拉远
    ResetPullFar,   //拉远后恢复
    RoadPointS,     //沿路点跟随
}
