/// <summary>
/// 解锁场景表, key 为场景序号 (从 1 开始)
/// </summary>
public class RCUnlockSceneData : ConfigDataT<RCUnlockSceneData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCUnlockSceneData";

    public string target { get; set; }
}
