using System.Collections.Generic;

/// <summary>
/// 宠物技能升级表, id 为技能槽; UpGrandCost 按当前等级取消耗数量
/// </summary>
public class PetUpGrandData : ConfigDataT<PetUpGrandData>
{
    public static readonly string fileName = "Data/XML/RCXML/PetUpGrandData";

    public int id { get; set; }
    public int CostType { get; set; }
    public List<int> UpGrandCost { get; set; }
}
