/// <summary>
/// 升级道具表
/// </summary>
public class RCUpPropData : ConfigDataT<RCUpPropData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCUpPropData";

    /// <summary>
    /// Each upgrade prop row holds only its id plus the icon and title strings.
    /// </summary>
    public int id { get; set; }
    public string icon { get; set; }
    public string title { get; set; }
}
