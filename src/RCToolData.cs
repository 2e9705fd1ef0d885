/// <summary>
/// 道具(加分)表
/// </summary>
public class RCToolData : ConfigDataT<RCToolData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCToolData";

    /// <summary>
    /// Each tool id carries its image string and two plain ints, Score and Hurt. The class has no
    /// logic.
    /// </summary>
    public int id { get; set; }
    public string pPropImg { get; set; }
    public int Score { get; set; }
    public int Hurt { get; set; }
}
