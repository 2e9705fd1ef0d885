/// <summary>
/// 养成(SLG)道具表, id 为角色id
/// </summary>
public class RCSLGPropData : ConfigDataT<RCSLGPropData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCSLGPropData";

    /// <summary>
    /// Keyed by role id, so each role has a single row of showerTub, playProp and foodProp strings.
    /// </summary>
    public int id { get; set; }
    public string showerTub { get; set; }
    public string playProp { get; set; }
    public string foodProp { get; set; }
}
