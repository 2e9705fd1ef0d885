/// <summary>
/// Holds one configuration row per collection entry: an answer total, an unlock count, a name and a
/// list of ints, loaded via ConfigDataT from the path set statically.
/// </summary>
public class CollectMainData : ConfigDataT<CollectMainData>
{
    public static readonly string fileName;
    /**
	 * ID
   	 * 图集题目个数
     * 未解锁张数数量
     * 名字
     * 范围
	 */
	public CollectMainData()
	{
	}

    static CollectMainData()
    {
        fileName="Data/XML/RCXML/CollectMainData";
    }

    public int MainNum{ get; set; }

	public int UnLockNum{ get; set; }

	public string name{ get; set; }

	public System.Collections.Generic.List<int> Range{ get; set; }
}
