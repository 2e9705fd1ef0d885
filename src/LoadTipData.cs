/// <summary>
/// 加载界面提示表的一行
/// </summary>
public class LoadTipData
{
    public string ID;
    public string Tip;
}
