/// <summary>
/// Holds a tip's type, text content and an optional UI box, all set through the constructor, which
/// supplies defaults for each.
/// </summary>
public class TipData
{
	
    public TipData(EnumDataDef.TipType _type= 0, string _content ="",  UIBoxBase _intentBox=null)
	{
		type = _type;
		Content = _content;
		intentBox = _intentBox;
	}

    public EnumDataDef.TipType type
    {
        get;
        set;
    }

    public string Content
    {
        get;
        set;
    }

    public UIBoxBase intentBox
    {
        get;
        set;
    }
}
