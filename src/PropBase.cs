/// <summary>
/// 道具基类：场景中由 SectionLogic 生成的道具（简易AI、怪物、车辆等），按 ItemBase 的流程初始化和更新
/// </summary>
public class PropBase : ItemBase
{
}
