/*
 * Holds one role row from the RCRoleInfoData table found at fileName. Each property is one column,
 * and the List-typed columns such as rankHp, rankBuffer, upLevelCost, upLevelImg, skillTime and
 * audio hold several values per role. The class only carries data and derives from
 * ConfigDataT<RCRoleInfoData>.
 */
using System.Collections.Generic;

/// <summary>
/// 角色表, id 为角色id (1101..5101)
/// </summary>
public class RCRoleInfoData : ConfigDataT<RCRoleInfoData>
{
    /// <summary>
    /// Path under Data/XML/RCXML, the same folder as the other RC tables.
    /// </summary>
    public static readonly string fileName = "Data/XML/RCXML/RCRoleInfoData";

    /// <summary>
    /// Row key. RCSLGEffectData, RCSLGPropData and RoleDefaultSkinData use this same role id as
    /// their id.
    /// </summary>
    public int id { get; set; }
    public string nameId { get; set; }
    public int maxHp { get; set; }
    public List<int> rankHp { get; set; }
    public List<float> rankBuffer { get; set; }
    public int bufferType { get; set; }
    public int roleMaxLevel { get; set; }
    public List<string> upLevelCost { get; set; }
    public List<string> upLevelImg { get; set; }
    public int costType { get; set; }
    public string costValue { get; set; }
    public string costHint { get; set; }
    public string posterImg { get; set; }
    public string pTrialImg { get; set; }
    public string upRoleName { get; set; }
    public int skillType { get; set; }
    public int skillCD { get; set; }
    public List<float> skillTime { get; set; }
    public int getSkillLevel { get; set; }
    public string skillImg { get; set; }
    public string skillNameImg { get; set; }
    public string skillContent { get; set; }
    public List<string> audio { get; set; }
}
