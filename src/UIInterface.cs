using UnityEngine;

/// <summary>
/// Marks a screen with its type and layering; both fields are set in the Inspector.
/// </summary>
public class UIInterface : MonoBehaviour
{
    /// <summary>
    /// 界面类型
    /// </summary>
    [SerializeField]
    public EnumDataDef.EUI_TYPE mUIType;//界面类型
    /// <summary>
    /// 总是放在最上层
    /// </summary>
    [SerializeField]
    public bool mIsAwaysOnTop = false;//界面总是放在最上层
}
