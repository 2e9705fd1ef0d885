using System.Collections.Generic;

/// <summary>
/// 挑战表, key 为地图序号 (从 1 开始)
/// </summary>
public class ChallengeData : ConfigDataT<ChallengeData>
{
    public static readonly string fileName = "Data/XML/RCXML/ChallengeData";

    public List<string> getType { get; set; }
    public string getNum { get; set; }
    public Dictionary<int, int> getItem { get; set; }
}
