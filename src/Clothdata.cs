/// <summary>
/// 服装表, id 为 角色id*10+服装序号
/// </summary>
public class Clothdata : ConfigDataT<Clothdata>
{
    public static readonly string fileName = "Data/XML/RCXML/Clothdata";

    /// <summary>
    /// Because id is a writable property, it becomes the dataMap key instead of the row order, and
    /// a repeated id keeps the last row.
    /// </summary>
    public int id { get; set; }
    public string name { get; set; }
    public string MaterialsName { get; set; }
    public int costType { get; set; }
    public int costNum { get; set; }
}
