/*
 * Shows achievement tips one after another, each cloned from a hidden TitleTip template child. On
 * show, a coroutine takes up to three entries from ActivityOnlineCtl's list and fills one clone
 * per entry. It starts each clone's tweens and waits 1.2 seconds before the next. After the last
 * tip it calls the action given to SetAction with true and clears it. Each clone hides itself when
 * its scale tween finishes. Hiding calls RemoveDynamicElements and stops the coroutine, so an
 * interrupted run never reaches the action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UGUI;
using UnityEngine;
using UnityEngine.Events;

public class UITitleTipInfo : UIElement
{
	private class TitleTip : UIElement
	{
		private UITweenScale mUIScle;
		private UITweenPosition mUIPos;
		private UIText mText;
		protected override void OnCreate()
		{
			mUIPos = base.transform.GetComponent<UITweenPosition>();
			mUIPos.enabled = false;
			mUIScle = base.transform.GetComponent<UITweenScale>();
			mUIScle.enabled = false;
			mUIScle.AddOnFinished(new UnityAction<UITweenerBase>(this.FinishEvent));
			mText = base.GetElement<UIText>("Text");
		}
		public void InitItem(Dictionary<int, int> dic)
		{
			// Only the first pair of the dictionary is read. An empty dictionary leaves key 0 and
			// level -1, which gives an empty level label.
			int key = 0;
			int num = -1;
			foreach (KeyValuePair<int, int> current in dic)
			{
				key = current.Key;
				num = current.Value;
				break;
			}
			string str = string.Empty;
			// Levels 0, 1 and 2 each select one of three level labels. Any other value leaves the
			// label empty.
			switch (num)
			{
			case 0:
				str = "初级";
				break;
			case 1:
				str = "中级";
				break;
			case 2:
				str = "高级";
				break;
			}
			mText.SetText("成就" + str + ConfigDataT<RCAchieveData>.dataMap[key].typeName + "达成");
		}
		public void InitUIAni(bool onlyScale = true)
		{
			// With onlyScale the clone only scales in place. Otherwise it also runs its position
			// tween, which DisplayTips uses whenever more than one tip is shown.
			if (onlyScale)
			{
				mUIPos.enabled = false;
				mUIScle.enabled = true;
				mUIScle.ResetToBeginning();
			}
			else
			{
				mUIScle.enabled = true;
				mUIScle.ResetToBeginning();
				mUIPos.enabled = true;
				mUIPos.ResetToBeginning();
			}
		}
		private void FinishEvent(UITweenerBase ui)
		{
			Hide();
		}
	}

	private GameObject mOriginObj;
	private Dictionary<int, int> mDic;
	private Action<bool> mAction;

	protected override void OnCreate()
	{
		mOriginObj = base.transform.FindChild("TitleTip").gameObject;
		mOriginObj.SetActive(false);
	}

	public void SetAction(Action<bool> action)
	{
		mAction = action;
	}

	protected override void OnShow()
	{
		base.OnShow();
		StartCoroutine(DisplayTips());
	}

	private IEnumerator DisplayTips()
	{
		UITitleTipInfo.TitleTip go = null;
		int i = 0;
		// Caps the number of tips at three. For example, a ListBCount of 5 gives 3, and a
		// ListBCount of 2 gives 2.
		int Max = MonoSingleton<ActivityOnlineCtl>.Instance.ListBCount <= 3 ? MonoSingleton<ActivityOnlineCtl>.Instance.ListBCount : 3;
		while (i < Max)
		{
			go = this.AddElement<UITitleTipInfo.TitleTip>(mOriginObj, "TitleTip" + i);
			go.transform.localPosition = mOriginObj.transform.localPosition;
			go.InitItem(MonoSingleton<ActivityOnlineCtl>.Instance.GetDataInTempListB());
			if (Max > 1)
			{
				go.InitUIAni(false);
			}
			else
			{
				go.InitUIAni(true);
			}
			go.Show();
			yield return new WaitForSeconds(1.2f);
			i++;
		}
		if (mAction != null)
		{
			mAction(true);
			mAction = null;
		}
	}

	protected override void OnHide()
	{
		this.RemoveDynamicElements(true, 1);
		base.StopAllCoroutines();
	}

	public void Clear()
	{
		MonoSingleton<ActivityOnlineCtl>.Instance.ClearListB();
	}
}
