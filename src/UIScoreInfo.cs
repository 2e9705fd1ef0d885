/*
 * Displays a score made of the player's buffered score plus the current tool's configured score,
 * and refreshes it every frame except while a count-up tween runs. ScoreCount starts that tween
 * and plays a sound. When the tween finishes, the supplied callback is called with true and then
 * cleared. A press held for at least half a second shows a content image and sets pIsContent. A
 * click invokes OnDisplayHome and resets the press state. OnShow drops any pending callback,
 * refreshes the text, clears the press state and stops the scale effect.
 */
using System;
using UGUI;
using UnityEngine;
using UnityEngine.Events;

public class UIScoreInfo : UIElement
{
	public delegate void VoidDelegate();
	private const float mTotalTime = 0.5f;
	private UIButton mBtnClick;
	private UIText mTxtScore;
	private UITweenNumberCounter mUINumCount;
	private Action<bool> mAction;
	private UIImage mContent;
	private bool mIsBtnDown;
	private float mTime;
	private bool mIsContent;

	public UIScoreInfo.VoidDelegate OnDisplayHome;

	public bool pIsContent
	{
		get
		{
			return mIsContent;
		}
	}

	protected override void OnCreate()
	{
		this.mBtnClick = base.GetElement<UIButton>(string.Empty);
		this.mBtnClick.OnBindEventDown(new UIButton.VoidDelegate(this.ButtonDown));
		this.mBtnClick.OnBindEventUp(new UIButton.VoidDelegate(this.ButtonUp));
		this.mBtnClick.OnBindEventClick(new UIButton.VoidDelegate(this.ButtonClick));
		this.mTxtScore = base.GetElement<UIText>("Text");
		this.mContent = base.GetElement<UIImage>("Image");
	}

	protected override void OnShow()
	{
		base.OnShow();
		this.mAction = null;
		this.RefreshUI();
		this.ResetDownInfo();
		this.UniqueEffect(false);
	}

	public void RefreshUI()
	{
		// For example, a buffered score of 120 with a tool score of 30 displays 150.
		mTxtScore.SetText((RCPlayerData.Instance.pBufferScore + ConfigDataT<RCToolData>.dataMap[SEHGameData.Instance.Toolid].Score).ToString());
	}

	public void ScoreCount(int num, Action<bool> action)
	{
		// Counts the text up to num over 0.3 seconds. While mUINumCount is set, Update stops
		// overwriting the text.
		mUINumCount = UITweenNumberCounter.Begin(mTxtScore.gameObject, 0.3f, (uint)num);
		mAction = action;
		mUINumCount.AddOnFinished(new UnityAction<UITweenerBase>(Event));
		SEHAudioManager.Instance.PlayAudio("home_score", false, true, AudioType.Sound);
	}

	private void Event(UITweenerBase ui)
	{
		// Clearing the tween reference lets Update resume refreshing the text. Nulling mAction
		// makes the callback fire only once.
		mUINumCount.RemoveAllOnFinished();
		mUINumCount = null;
		if (mAction != null)
		{
			mAction(true);
			mAction = null;
		}
	}

	protected override void OnHide()
	{
		base.OnHide();
		// Detaching the finish handler here means a tween cut short by hiding never invokes
		// mAction.
		if (mUINumCount != null)
		{
			mUINumCount.RemoveAllOnFinished();
			mUINumCount = null;
		}
	}

	private void ResetDownInfo()
	{
		this.mIsBtnDown = false;
		this.mTime = 0f;
		this.mContent.Hide();
	}

	private void ButtonDown(GameObject go)
	{
		this.mIsBtnDown = true;
	}

	private void ButtonUp(GameObject go)
	{
		// A release after the 0.5-second threshold hides the content image but leaves pIsContent
		// set. A shorter press only resets the timer and clears pIsContent.
		if (this.mTime >= 0.5f)
		{
			this.ResetDownInfo();
		}
		else
		{
			this.mIsBtnDown = false;
			this.mTime = 0f;
			this.mIsContent = false;
		}
	}

	private void Update()
	{
		if (this.mIsBtnDown)
		{
			this.mTime += TimeManager.deltaTime;
			if (this.mTime >= 0.5f)
			{
				this.mIsContent = true;
				this.mContent.Show();
			}
		}
		// Refreshes every frame while no count-up tween is running, so the tween's text is not
		// overwritten by the final value.
		if (mUINumCount == null)
		{
			RefreshUI();
		}
	}

	private void ButtonClick(GameObject go)
	{
		if (this.OnDisplayHome != null)
		{
			this.OnDisplayHome();
		}
		this.ResetDownInfo();
		this.mIsContent = false;
	}

	public void UniqueEffect(bool isActive = false)
	{
		UITweenScale component = this.mTxtScore.GetComponent<UITweenScale>();
		if (component != null)
		{
			if (isActive)
			{
				component.enabled = true;
				component.ResetToBeginning();
			}
			else
			{
				component.enabled = false;
			}
		}
	}
}
