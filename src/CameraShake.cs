/*
 * Shakes this object's transform each FixedUpdate. It subtracts the previous offset to recover the
 * unshaken position, then adds a new offset: the curve's value scaled per axis by
 * directionStrength. Nothing plays until SetData sets a mode and resets the timer, since Start
 * calls Stop. Loop restarts the timer at the curve's last key time, while Once restores the
 * unshaken position and stops.
 */
using UnityEngine;

//对摄像机挂载此脚本
public class CameraShake : MonoBehaviour 
{
	public enum PlayType
	{
		Stop = 0,
		Loop,
		Once,
	}

	private PlayType mPlayType = PlayType.Stop;
	// 震动时间
	public float startTime = 1.0f;

	// 方向震动强度，可以在编辑器里调校
	public Vector3 directionStrength = new Vector3(0, 1, 0);

	// 震动速度
	public float Speed = 1.0f;

	//震动力曲线,震动策略可以在编辑器里调校
	public AnimationCurve curve = new AnimationCurve(new Keyframe(0, 0.3F), 
									new Keyframe(0.3F, -0.3F), 
									new Keyframe(0.6F, 0.3F), 
									new Keyframe(0.9F, -0.3F), 
									new Keyframe(1.2F, 0.3F));

	//计时器
	private float timer = 0;

	//摄像机真实位置
	private Vector3 thisPosition;
	//震动位移
	private Vector3 shakePosition;

	void Start()
	{
		Stop ();
	}

	public void SetData(PlayType _type, Vector3 _dirStrength, AnimationCurve _curve)
	{
		timer = 0;
		mPlayType = _type;
		directionStrength = _dirStrength;
		curve = _curve;
	}

	public void Stop()
	{
		// Leaves the latest offset on the transform and in shakePosition, so the next run
		// subtracts it before applying a new one.
		mPlayType = PlayType.Stop;
	}
	
	void FixedUpdate() 
	{
		if (mPlayType == PlayType.Stop) 
		{
			return;
		}



		//thisPosition是摄像机的真实位置
		thisPosition = this.transform.position - shakePosition;
		//根据设定的震动方向强度、时间、曲线；计算震动位移
		shakePosition = new Vector3(curve.Evaluate(timer * Speed) * directionStrength.x, curve.Evaluate(timer * Speed) * directionStrength.y,curve.Evaluate(timer * Speed) * directionStrength.z);
		//震动位移赋值给摄像机的位置。原理：摄像机的显示位置 = 真实位置 + 震动偏移量
		this.transform.position = shakePosition + thisPosition;

		//计时器计时
		timer += Time.deltaTime;

		//关键帧信息，根据时间获得震动曲线的最后时间，也就是震动持续时间
		var _lastKeyFrame = curve.keys[curve.keys.Length - 1];
		switch (mPlayType) 
		{
		case PlayType.Loop:
			//震动结束时间
			if (timer >= _lastKeyFrame.time) 
			{
				//计时器复位
				timer = 0;
			}
			break;
		case PlayType.Once:
			// With the default curve, a Once shake ends when timer reaches 1.2, the time of its
			// last key.
			if (timer >= _lastKeyFrame.time)
			{
				// The final offset is removed when stopping.
				this.transform.position = thisPosition;
				shakePosition = Vector3.zero;
				mPlayType = PlayType.Stop;
			}
			break;
		}
	}
}
