/// <summary>
/// The page that offers the official account (opened from the start and result screens when
/// SystemCaller's control value allows it and WeChatGift is still 0).
/// </summary>
public class XCOfficialPanel : UIBoxBase
{
}
