using UnityEngine;

/// <summary>
/// 场景分块的光照贴图根节点，RCLightMap 按名字记录
/// </summary>
public class SEHLightMapParent : MonoBehaviour
{
}
