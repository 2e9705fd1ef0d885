using UnityEngine;

/// <summary>
/// 养成（SLG）界面元素的基类
/// </summary>
public class SLGBase : MonoBehaviour
{
}
