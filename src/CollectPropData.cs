using System.Collections.Generic;

/// <summary>
/// 图鉴奖励表, key 为行序号 (从 1 开始)
/// </summary>
public class CollectPropData : ConfigDataT<CollectPropData>
{
    public static readonly string fileName = "Data/XML/RCXML/CollectPropData";

    public Dictionary<int, int> getItem { get; set; }
}
