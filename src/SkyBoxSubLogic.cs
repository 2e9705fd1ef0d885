/*
 * Instance is a static that CleanSkyBox clears only when it refers to this object.
 */
using UnityEngine;

/// <summary>
/// 奖励关的天空盒面片：InitSkyBox 挂到主摄像机下随之移动，CleanSkyBox 销毁
/// </summary>
public class SkyBoxSubLogic : MonoBehaviour
{
	public static SkyBoxSubLogic Instance;

	public void InitSkyBox()
	{
		// Without a main camera, the sky box stays where it is.
		Camera cam = Camera.main;
		if (cam != null)
		{
			// 保持预设体里的局部位置
			transform.SetParent(cam.transform, false);
		}
	}

	public void CleanSkyBox()
	{
		// Clearing only on a match means destroying an older copy leaves a newer registered one in
		// place.
		if (Instance == this)
		{
			Instance = null;
		}
		Destroy(gameObject);
	}
}
