/*
 * Config row for a weapon holding per-role costs and per-role transform strings for UI and in-game
 * display. Each transform dictionary maps a role ID string to an 'x*y*z' text. The six Get methods
 * all route through CommonGetVector to turn that text into a Vector3.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class SEHWeaponData : ConfigDataT<SEHWeaponData>
{
    public static readonly string fileName = "Data/XML/SEH/SEHWeaponData";

    /// <summary>
    /// Key为角色ID，VALUE为花费
    /// </summary>
    public Dictionary<int, int> payItem { get; set; }
    /// <summary>
    /// 武器ID
    /// </summary>
    public int id { get; set; }
    /// <summary>
    /// 武器预设体名称
    /// </summary>
    public string pName { get; set; }
    /// <summary>
    /// Key为角色ID，Value为位置
    /// </summary>
    public Dictionary<string, string> pPosUI { get; set; }
    public Vector3 GetPosUI(string id) { return CommonGetVector(pPosUI, id); }
    /// <summary>
    /// Key为角色ID，Value为旋转
    /// </summary>
    public Dictionary<string, string> pRotaUI { get; set; }
    public Vector3 GetRotaUI(string id) { return CommonGetVector(pRotaUI, id); }
    /// <summary>
    /// Key为角色ID，Value为缩放
    /// </summary>
    public Dictionary<string, string> pScaleUI { get; set; }
    public Vector3 GetScaleUI(string id) { return CommonGetVector(pScaleUI, id); }
    /// <summary>
    /// Key为角色ID，Value为位置
    /// </summary>
    public Dictionary<string, string> pPosGame { get; set; }
    public Vector3 GetPosGame(string id) { return CommonGetVector(pPosGame, id); }
    /// <summary>
    /// Key为角色ID，Value为旋转
    /// </summary>
    public Dictionary<string, string> pRotaGame { get; set; }
    public Vector3 GetRotaGame(string id) { return CommonGetVector(pRotaGame, id); }
    /// <summary>
    /// Key为角色ID，Value为缩放
    /// </summary>
    public Dictionary<string, string> pScaleGame { get; set; }
    public Vector3 GetScaleGame(string id) { return CommonGetVector(pScaleGame, id); }

    /// <summary>
    /// Returns Vector3.zero when the role ID has no entry, so a missing key looks the same as a
    /// stored zero vector. For example, "0.5*1*-2" gives (0.5, 1, -2). The dictionary itself must
    /// be non-null because TryGetValue is called on it.
    /// </summary>
    private Vector3 CommonGetVector(Dictionary<string, string> dic, string id)
    {
        string strtemp = string.Empty;
        if (dic.TryGetValue(id, out strtemp))
        {
            string[] arrStr = strtemp.Split('*');
            // The value needs at least three '*'-separated parts, and float.Parse uses the current
            // culture.
            return new Vector3(float.Parse(arrStr[0]), float.Parse(arrStr[1]), float.Parse(arrStr[2]));
        }
        return Vector3.zero;
    }
}
