/// <summary>
/// Boss config row typed to ConfigDataT&lt;BossData&gt;; fileName names its XML data path, and each
/// row holds hp, height, asset paths and two logic ids.
/// </summary>
public class BossData : ConfigDataT<BossData>
{
    public static readonly string fileName = @"Data/XML/BossData";

    public int id { get; set; }

    public string name { get; set; }

    public string path { get; set; }

    public string headIconPath { get; set; }

    public int hp{ get; set; }

    //高度
    public float height { get; set; }

    public int enterLogic { get; set; }

    public int deadLogic { get; set; }
}
