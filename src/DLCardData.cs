/// <summary>
/// Card config row typed to ConfigDataT&lt;DLCardData&gt;, holding an id, a type, an image name, an
/// explanation and a sound id.
/// </summary>
public class DLCardData : ConfigDataT<DLCardData>
{
    public static readonly string fileName = @"Data/XML/DLXML/DLCardData";
    public int id { get; set; }

    public int type { get; set; }

    public string nameImage { get; set; }

    public string explanation { get; set; }

    public string soundId { get; set; }
}
