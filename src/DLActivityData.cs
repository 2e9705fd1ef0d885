/// <summary>
/// Activity config row with an int id, a header image name, content text and explanation text.
/// </summary>
public class DLActivityData : ConfigDataT<DLActivityData>
{
    public static readonly string fileName = @"Data/XML/DLXML/DLActivityData";
    public int id { get; set; }

    public string headImg { get; set; }

    public string content { get; set; }

    public string explanation { get; set; }
}
