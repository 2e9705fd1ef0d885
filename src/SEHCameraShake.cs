/*
 * LateUpdate first removes last frame's offset, which preserves position changes made by other
 * scripts. While time remains, it applies a new random offset. Example: duration 0.5 with factor 2
 * ends after about 0.25 s of real time.
 */
using UnityEngine;

/// <summary>
/// 摄像机随机震动：SetShake 后的 duration 秒内，每帧给摄像机的局部位置加一个半径为 amount 的随机偏移，
/// 剩余时间按 decreaseFactor 倍速减少，结束后偏移归零
/// </summary>
public class SEHCameraShake : MonoBehaviour
{
	private float mShakeDuration;
	private float mShakeAmount;
	/// <summary>
	/// Defaults to 1 so the shake runs at normal speed. A factor of 0 keeps it shaking until
	/// SetShake is called again.
	/// </summary>
	private float mDecreaseFactor = 1f;
	private Vector3 mShakeOffset;

	public void SetShake(float duration, float amount, float decreaseFactor)
	{
		mShakeDuration = duration;
		mShakeAmount = amount;
		mDecreaseFactor = decreaseFactor;
	}

	void LateUpdate()
	{
		// 先去掉上一帧的偏移，保留其它脚本对位置的修改
		Vector3 pos = transform.localPosition - mShakeOffset;
		if (mShakeDuration > 0f)
		{
			// Each axis is uniform in [-amount, amount], so the offset falls inside a cube.
			mShakeOffset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * mShakeAmount;
			mShakeDuration -= Time.deltaTime * mDecreaseFactor;
		}
		else
		{
			mShakeDuration = 0f;
			mShakeOffset = Vector3.zero;
		}
		transform.localPosition = pos + mShakeOffset;
	}
}
