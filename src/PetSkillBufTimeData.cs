/// <summary>
/// 宠物技能对应的道具名
/// </summary>
public class PetSkillBufTimeData : ConfigDataT<PetSkillBufTimeData>
{
    /// <summary>
    /// Path of this table's data, in the same folder as the other pet tables.
    /// </summary>
    public static readonly string fileName = "Data/XML/RCXML/PetSkillBufTimeData";

    public int id { get; set; }
    public string ModeName { get; set; }
}
