/// <summary>
/// 结算提示表, key 为行序号 (从 1 开始)
/// </summary>
public class VicTipData : ConfigDataT<VicTipData>
{
    public static readonly string fileName = "Data/XML/RCXML/VicTipData";

    public string TipText { get; set; }
}
