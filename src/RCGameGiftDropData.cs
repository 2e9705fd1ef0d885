using System.Collections.Generic;

/// <summary>
/// 游戏内礼包掉落表, key 为行序号 (从 1 开始), 依次循环
/// </summary>
public class RCGameGiftDropData : ConfigDataT<RCGameGiftDropData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCGameGiftDropData";

    public List<int> giftsId { get; set; }
}
