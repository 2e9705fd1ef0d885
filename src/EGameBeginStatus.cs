/// <summary>
/// 开局镜头的阶段
/// </summary>
public enum EGameBeginStatus
{
    /// <summary>
    /// Wait is the zero value, so default(EGameBeginStatus) is Wait.
    /// </summary>
    Wait,           //等待
    Start,          //开始
    MoveCamera1,    //镜头移动一
    MoveCamera2,    //镜头移动二
}
