using UnityEngine;

/// <summary>
/// 摄像机水滴后期特效：AcitveWaterDrop 后显示 pTotalHide 秒，水滴随时间下流
/// </summary>
public class CameraWaterDrop : PostEffectBase
{
	/// <summary>
	/// 水滴下流速度
	/// </summary>
	public float dropSpeed = 0.2f;
	/// <summary>
	/// 水滴强度
	/// </summary>
	public float distortion = 0.05f;
	/// <summary>
	/// 显示时长
	/// </summary>
	public float pTotalHide = 2;

	private float mStartTime;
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
		mStartTime = Time.time;
	}

	void Update()
	{
		mHideTimer += Time.deltaTime;
		if (mHideTimer >= pTotalHide)
		{
			this.enabled = false;
		}
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		if (_Material == null)
		{
			Graphics.Blit(source, destination);
			return;
		}
		_Material.SetFloat("_CurTime", (Time.time - mStartTime) * dropSpeed);
		_Material.SetFloat("_Distortion", distortion * (1f - mHideTimer / pTotalHide));
		Graphics.Blit(source, destination, _Material);
	}
}
