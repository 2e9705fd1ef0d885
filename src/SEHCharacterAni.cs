/*
 * Drives the character's Animator: PlayAni turns an ESEHAniType value into a state name and a
 * trigger name (the state name plus "Trigger") and either fires the trigger or jumps straight to
 * the state. Before building the new names, it resets the trigger from the previous call. Jump,
 * Down and HeadBack each pick one of several state names by weighted random draw. CommmonNormalize
 * and GetIsSpecificName query the current state, and GetJumpAniSpeed reads per-speed-step jump
 * speeds from the player's character data. Awake must run before any call, because it looks up the
 * Animator and UserCtl that every method uses.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class SEHCharacterAni : MonoBehaviour
{
	#region 动态变量
	/// <summary>
	/// Found on the first child of the first child in Awake, and used without null checks by every
	/// method.
	/// </summary>
	private Animator mAnimator;
	/// <summary>
	/// Reused across calls; SetStbAni empties it before writing, so it holds only the latest state
	/// name.
	/// </summary>
	private StringBuilder mStbAniName = new StringBuilder(10);
	/// <summary>
	/// Rebuilt on every PlayAni call as the state name followed by "Trigger".
	/// </summary>
	private StringBuilder mStbTrigger = new StringBuilder(30);

	/// <summary>
	/// Trigger set by the previous PlayAni call; the next call resets it so that an unconsumed
	/// trigger cannot fire a later transition.
	/// </summary>
	private string mLastTrigger;
	/// <summary>
	/// Shared scratch value, overwritten by PlayAni, CommmonNormalize and GetIsSpecificName before
	/// each read.
	/// </summary>
	private AnimatorStateInfo mInfo;

	private UserCtl mPlayer;

	/// <summary>
	/// Scratch list refilled on each GetJumpAniSpeed call.
	/// </summary>
	private List<float> mListJumpAniSpeed = new List<float>();
	#endregion

	void Awake()
	{
		// GetChild throws if either level of the hierarchy is missing.
		mAnimator = transform.GetChild(0).GetChild(0).GetComponent<Animator>();
		mPlayer = transform.GetComponent<UserCtl>();
	}
	#region 私有
	private void SetStbAni(string name)
	{
		mStbAniName.Remove(0, mStbAniName.Length);
		mStbAniName.Append(name);
	}
	#endregion
	/// <summary>
	/// 设置动画播放
	/// </summary>
	/// <param name="speed"></param>
	public void SetAniSpeed(float speed = 1)
	{
		// The speed applies to the whole Animator and stays until changed; PlayAni also changes it
		// for Run, Right and Left.
		mAnimator.speed = speed;
	}
	/// <summary>
	/// 播放奔跑
	/// </summary>
	public void CrossFadeRun()
	{
		// A zero-length fixed-time cross-fade switches to Run at once, without waiting on any
		// trigger.
		mAnimator.CrossFadeInFixedTime("Run", 0f);
	}
	/// <summary>
	/// 播放动画状态
	/// </summary>
	/// <param name="playAnim"></param>
	public void PlayAni(ESEHAniType playAnim, float aniSpeed = 1, float normalized = -1f)
	{
		if(!string.IsNullOrEmpty(mLastTrigger))
		{
			mAnimator.ResetTrigger(mLastTrigger);
		}

		mStbTrigger.Remove(0, mStbTrigger.Length);
		// When true, the trigger is fired even if the character is already in that state; when
		// false, the trigger is skipped for a state that is already playing.
		bool mIsTriggerName = false;

		// Each case yields a trigger such as Idle giving "IdleTrigger". A value with no case
		// leaves the trigger empty and keeps the state name from the previous call.
		switch(playAnim)
		{
			case ESEHAniType.Idle:
				SetStbAni("Idle");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.Run:
				SetStbAni("Run");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				// Only Run, Right and Left apply aniSpeed; every other case keeps the current
				// Animator speed.
				mAnimator.speed = aniSpeed;
				break;
			case ESEHAniType.Right:
				SetStbAni("Right");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				mIsTriggerName = true;
				mAnimator.speed = aniSpeed;
				break;
			case ESEHAniType.Left:
				SetStbAni("Left");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				mIsTriggerName = true;
				mAnimator.speed = aniSpeed;
				break;
			case ESEHAniType.Jump:
				// The random pick decides the trigger too, for example "Jump2" gives
				// "Jump2Trigger".
				SetStbAni(RandJumpName());
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				mIsTriggerName = true;
				break;
			case ESEHAniType.Down:
				SetStbAni(RandDownName());
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				mIsTriggerName = true;
				break;
			case ESEHAniType.HeadBack:
				SetStbAni(RandHeadBackName());
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.Die1:
				SetStbAni("Die1");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.Die2:
				SetStbAni("Die2");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.Die3:
				SetStbAni("Die3");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.Drop:
				SetStbAni("Drop");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.SprintStart:
				SetStbAni("SprintStart");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.SprintOver:
				SetStbAni("SprintOver");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.LeftCrash:
				SetStbAni("LeftCrash");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				mIsTriggerName = true;
				break;
			case ESEHAniType.RightCrash:
				SetStbAni("RightCrash");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				mIsTriggerName = true;
				break;
			case ESEHAniType.JumpStart:
				SetStbAni("JumpStart");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				mIsTriggerName = true;
				break;
			case ESEHAniType.JumpOver:
				SetStbAni("Jumpover");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.Bonus:
				SetStbAni("Bonus");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.Victory2:
				SetStbAni("Victory2");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.Shooting1:
				SetStbAni("Shooting1");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.Shooting2:
				SetStbAni("Shooting2");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.FlyStart:
				SetStbAni("FlyStart");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.FlyOver:
				SetStbAni("FlyOver");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.Start:
				SetStbAni(RandStartName());
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
			case ESEHAniType.Drop2:
				SetStbAni("Drop2");
				mStbTrigger.Append(mStbAniName.ToString());
				mStbTrigger.Append("Trigger");
				break;
		}

		// Read before firing so that the non-forced path can tell whether the target state is
		// already playing on layer 0.
		mInfo = mAnimator.GetCurrentAnimatorStateInfo(0);

		if(mIsTriggerName)
		{
			// Resetting first clears any pending copy, so the trigger is set afresh.
			mAnimator.ResetTrigger(mStbTrigger.ToString());
			mAnimator.SetTrigger(mStbTrigger.ToString());
		}
		else
		{
			// The default of -1 selects the trigger path, so repeated calls such as PlayAni(Idle)
			// while in Idle do nothing.
			if(normalized == -1f)
			{
				if(!mInfo.IsName(mStbAniName.ToString()))
				{
					mAnimator.SetTrigger(mStbTrigger.ToString());
				}
			}
			else
			{
				// Any other value starts the state directly on layer 0 at that normalized time,
				// with no transition. The trigger is not set here, but it is still recorded below.
				mAnimator.Play(mStbAniName.ToString(), 0, normalized);
			}
		}

		// Kept so that the next PlayAni call can reset it.
		mLastTrigger = mStbTrigger.ToString();
	}
	/// <summary>
	/// 随机跳跃
	/// </summary>
	/// <returns></returns>

	#region 随机动画状态名字
	private string RandJumpName()
	{
		string mStr = string.Empty;
		// Range(0, 100) gives 0..99: values 0–59 pick Jump1 (60%), 60–79 pick Jump2 (20%), and
		// 80–99 pick Jump3 (20%).
		int randNumber = UnityEngine.Random.Range(0, 100);
		if(randNumber < 60)
		{
			mStr = "Jump1";
		}
		else if(60 <= randNumber && randNumber < 80)
		{
			mStr = "Jump2";
		}
		else
		{
			mStr = "Jump3";
		}

		return mStr;
	}
	/// <summary>
	/// 随机低落
	/// </summary>
	/// <returns></returns>
	private string RandDownName()
	{
		string mStr = string.Empty;
		// Range(0, 99) gives 0..98, so Down1 covers 50 of 99 values and Down2 covers 49.
		int randNumber = UnityEngine.Random.Range(0, 99);
		if(randNumber < 50)
		{
			mStr = "Down1";
		}
		else
		{
			mStr = "Down2";
		}

		return mStr;
	}
	/// <summary>
	/// 随机后仰
	/// </summary>
	private string RandHeadBackName()
	{
		string mStr = string.Empty;
		// With 0..98, HeadBack1 covers 60 values, HeadBack2 covers 20 and HeadBack3 covers 19.
		int randNumber = UnityEngine.Random.Range(0, 99);
		if(randNumber < 60)
		{
			mStr = "HeadBack1";
		}
		else if(60 <= randNumber && randNumber < 80)
		{
			mStr = "HeadBack2";
		}
		else
		{
			mStr = "HeadBack3";
		}

		return mStr;
	}
	/// <summary>
	/// 开始动画, 目前只有一个
	/// </summary>
	/// <returns></returns>
	private string RandStartName()
	{
		return "Start1";
	}
	#endregion
	/// <summary>
	/// 当前动画Normalize
	/// </summary>
	/// <returns></returns>
	public float CommmonNormalize(string name)
	{
		// Returns 0 unless the named state is current on layer 0. For a looping state the integer
		// part of normalizedTime counts completed loops.
		mInfo = mAnimator.GetCurrentAnimatorStateInfo(0);
		if(mInfo.IsName(name))
		{
			return mInfo.normalizedTime;
		}
		return 0;
	}
	/// <summary>
	/// 是否是指定动画
	/// </summary>
	/// <returns><c>true</c> if this instance is specific name the specified name layerIndex; otherwise, <c>false</c>.</returns>
	/// <param name="name">Name.</param>
	/// <param name="layerIndex">Layer index.</param>
	public bool GetIsSpecificName(string name, int layerIndex = 0)
	{
		// Checks the current state only; during a transition this is still the source state.
		mInfo = mAnimator.GetCurrentAnimatorStateInfo(layerIndex);
		if(mInfo.IsName(name))
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// 获取跳跃动画速度
    /// </summary>
    /// <returns>The jump ani speed.</returns>
    /// <param name="name">Name.</param>
    private float GetJumpAniSpeed(string name)
	{
		// Without a UserCtl on this object, the default speed 1 is returned.
		if(mPlayer == null)
		{
			return 1.0f;
		}

		int speedIndex = mPlayer.GetSpeedIndex();
		// Refilled on every call, so entries from another jump's table never linger.
		mListJumpAniSpeed.Clear();

		switch(name)
		{
			case "Jump1":
				mListJumpAniSpeed.AddRange(mPlayer.pCharacterData.pJump1AniSpeed);
				break;
			case "Jump2":
				mListJumpAniSpeed.AddRange(mPlayer.pCharacterData.pJump2AniSpeed);
				break;
			case "Jump3":
				mListJumpAniSpeed.AddRange(mPlayer.pCharacterData.pJump3AniSpeed);
				break;
			// Any name other than the three jumps uses the Jump1 table.
			default:
				mListJumpAniSpeed.AddRange(mPlayer.pCharacterData.pJump1AniSpeed);
				break;
		}

		// An index past the end is clamped to the last entry; for example, index 5 with 3 entries
		// reads index 2. The list must be non-empty.
		if(speedIndex >= mListJumpAniSpeed.Count)
		{
			speedIndex = mListJumpAniSpeed.Count - 1;
		}

		return mListJumpAniSpeed[speedIndex];
	}
}
