/*
 * For one role id, holds the list of effect strings from the SLG effect table at fileName. It
 * carries data only.
 */
using System.Collections.Generic;

/// <summary>
/// 养成(SLG)特效表, id 为角色id
/// </summary>
public class RCSLGEffectData : ConfigDataT<RCSLGEffectData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCSLGEffectData";

    public int id { get; set; }
    public List<string> effect { get; set; }
}
