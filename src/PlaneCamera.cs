/*
 * Exposes the active plane camera through a static Instance, which is cleared when that camera is
 * destroyed.
 */
using UnityEngine;

/// <summary>
/// 飞机关卡的摄像机；存在时 SectionLogic 以它的位置回收飞出视野的子弹
/// </summary>
public class PlaneCamera : MonoBehaviour
{
	public static PlaneCamera Instance;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		// Clears Instance only if it still points here, so a newer camera's Awake is not undone.
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
