/// <summary>
/// 宠物表
/// </summary>
public class PetData : ConfigDataT<PetData>
{
    /// <summary>
    /// RCPlayerData.setPetSkill picks a random pet from this table's keys.
    /// </summary>
    public static readonly string fileName = "Data/XML/RCXML/PetData";

    public int id { get; set; }
    public string ModeName { get; set; }
}
