/// <summary>
/// 道具详细信息 (IProp.PropDetailInfo 的参数)
/// </summary>
public class DLPropTotalInfo
{
}
