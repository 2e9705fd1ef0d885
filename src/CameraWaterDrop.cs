using UnityEngine;

/// <summary>
/// 摄像机水滴后期特效：AcitveWaterDrop 后显示 pTotalHide 秒，之后关闭
/// </summary>
public class CameraWaterDrop : PostEffectBase
{
	/// <summary>
	/// 显示时长
	/// </summary>
	public float pTotalHide = 2;

	private float mHideTimer = 0;

	void Start()
	{
		this.enabled = false;
	}

	/// <summary>
	/// 激活水滴特效，重新计时
	/// </summary>
	public void AcitveWaterDrop()
	{
		this.enabled = true;
		mHideTimer = 0;
	}

	void Update()
	{
		mHideTimer += Time.deltaTime;
		if (mHideTimer >= pTotalHide)
		{
			this.enabled = false;
		}
	}
}
