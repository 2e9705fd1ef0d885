/*
 * For each role id, pDefaultSkin maps string keys to string values. The class carries data only
 * and has no logic.
 */
using System.Collections.Generic;

/// <summary>
/// 角色默认皮肤表, id 为角色id
/// </summary>
public class RoleDefaultSkinData : ConfigDataT<RoleDefaultSkinData>
{
    public static readonly string fileName = "Data/XML/SkinXML/RoleDefaultSkinData";

    public int id { get; set; }
    public Dictionary<string, string> pDefaultSkin { get; set; }
}
