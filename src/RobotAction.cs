/// <summary>
/// 机器人动作表的一行: ID 为机器人的 BaseData, 同一 ID 的各行按顺序循环执行.
/// Type: 0 停留 Parameter 秒, 1 左移 / 2 右移 (Parameter 为移动距离的平方)
/// </summary>
public class RobotAction
{
    public string ID;
    public string Type;
    public string Parameter;
}
