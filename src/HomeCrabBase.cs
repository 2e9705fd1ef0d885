/*
 * Moves the object along an iTween path chosen by SetBuyShow, with ease, speed, loop and
 * orientation taken from the inspector fields. JumpEvent breaks the walk with a jump: it plays
 * Jump, pauses the tween, plays a sound and passes true to the action given to SetAction. Update
 * resumes the tween and the walk clip when Jump is nearly done. SetBuyShow must run before
 * JumpEvent, because it is where the Animation component is found.
 */
using System;
using System.Collections;
using UnityEngine;

public class HomeCrabBase : MonoBehaviour
{
	public float 移动速度 = 1.5f;

	public iTween.EaseType 移动方法;

	public float 延迟开始移动时间;

	public float 总移动时间 = 10f;

	public bool 转弯自动旋转 = true;

	public iTween.LoopType 移动类型 = iTween.LoopType.pingPong;

	public bool 自动移动到始点 = true;

	private string[] mPathName = new string[]
	{
		"New Path 2",
		"New Path 3"
	};

	private Animation mAnimation;

	private Action<bool> mAction;

	private bool mIsBuyShow;

	public HomeCrabBase()
	{
	}

	public void SetAction(Action<bool> action)
	{
		this.mAction = action;
	}

	public void SetBuyShow(bool isShow = false)
	{
		this.mIsBuyShow = isShow;
		// Stops any running tween first, so that repeated calls do not stack movement.
		iTween.Stop(base.gameObject);
		this.mAnimation = base.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>();
		this.mAnimation.Play("Idle");
		Hashtable args = new Hashtable();
		args.Add("easeType", this.移动方法);
		args.Add("speed", this.移动速度);
		args.Add("time", 10f);
		args.Add("orienttopath", this.转弯自动旋转);
		args.Add("loopType", this.移动类型);
		args.Add("movetopath", this.自动移动到始点);
		args.Add("delay", this.延迟开始移动时间);
		// iTween calls AnimationStart by name when the movement begins, switching from Idle to the
		// Left clip.
		args.Add("onstart", "AnimationStart");
		string path = string.Empty;
		// The buy display always uses New Path 1; otherwise one of the two names in mPathName is
		// chosen, since the integer Range excludes its upper bound.
		if (this.mIsBuyShow)
		{
			path = "New Path 1";
		}
		else
		{
			int num = UnityEngine.Random.Range(0, this.mPathName.Length);
			path = this.mPathName[num];
		}
		args.Add("path", iTweenPath.GetPath(path));
		iTween.MoveTo(base.gameObject, args);
	}

	private void AnimationStart()
	{
		this.mAnimation.Play("Left");
	}

	public void JumpEvent()
	{
		// Presses during an unfinished jump are ignored, so the sound and the callback fire once
		// per jump.
		if (this.mAnimation.IsPlaying("Jump") && this.mAnimation["Jump"].normalizedTime < 1f)
		{
			return;
		}
		this.mAnimation.Play("Jump");
		iTween.Pause(base.gameObject);
		SEHAudioManager.Instance.PlayAudio("home_xiaoxie", false, true, AudioType.Sound);
		if (this.mAction != null)
		{
			this.mAction(true);
		}
	}

	private void Update()
	{
		// At 0.99 normalized time, just before Jump ends, returns to the Left clip and resumes the
		// paused path.
		if (this.mAnimation != null && this.mAnimation.IsPlaying("Jump") && this.mAnimation["Jump"].normalizedTime >= 0.99f)
		{
			this.mAnimation.Play("Left");
			iTween.Resume(base.gameObject);
		}
	}
}
