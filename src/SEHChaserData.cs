/*
 * Config row for a chaser entry: an integer id plus a list of strings for how the threat appears.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class SEHChaserData : ConfigDataT<SEHChaserData>
{
    public static readonly string fileName = "Data/XML/SEH/SEHChaserData";
    /// <summary>
    /// ID
    /// </summary>
    public int id { get; set; }
    /// <summary>
    /// 可怕的东西出现方式
    /// 1出现2木桩3陷阱
    /// </summary>
    public List<string> pAtkType { get; set; }
}
