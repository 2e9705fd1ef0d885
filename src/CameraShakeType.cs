/// <summary>
/// 摄像机震动预设，SEHCameraManage.StarCameraShake 按此选择震动数据
/// </summary>
public enum CameraShakeType
{
    /// <summary>
    /// Members keep their default integer values, 0 to 6, in declaration order.
    /// </summary>
    Col,        //碰撞
    Die,        //死亡
    Thunder,    //雷电
    FlySky,     //飞天
    SpeedUp,    //加速
    Boss,       //Boss
    Robot,      //机器人
}
