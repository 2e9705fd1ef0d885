/// <summary>
/// 障碍物基类：场景中由 SectionLogic 生成的障碍物（车辆等），按 ItemBase 的流程初始化和更新
/// </summary>
public class ObstacleBase : ItemBase
{
}
