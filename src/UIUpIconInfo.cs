/*
 * Shows achievement rank-up notices one at a time from the pending entries that ActivityOnlineCtl
 * returns. Each round takes one type-and-rank pair, sets the previous-rank shadow and the new-rank
 * icon, plays an effect, and then reveals the icon and name. After a delay it starts the next
 * round or hides the panel. SetData begins each round and first stops any coroutines left from the
 * previous one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using referrence;

/// <summary>
/// 成就更新图标部分
/// </summary>
public class UIUpIconInfo : UIElement
{
	private UIButton mBtnClose;
	private UIImage mIcon;
	private UIImage mIconShadow;
	private UIText mName;
	private const string PATH = "Image/RCat/RCAchievelPanel/{0}";

//数据
	private Dictionary<int, int> mDic;

	private Transform mEffectParentTrans;
	protected override void OnCreate()
	{
		mBtnClose = GetElement<UIButton>("BtnClose");
		mBtnClose.OnBindEventClick(ButtonClick);

		mIcon = GetElement<UIImage>("BG/Icon");
		mIconShadow = GetElement<UIImage>("BG/IconShadow");
		mName = GetElement<UIText>("BG/Icon/Name");

		mEffectParentTrans = transform.FindChild("Effect");
	}

	private void PlayEffect(string name)
	{
		if (mEffectParentTrans == null)
		{
			return;
		}
		GameObject go = null;
		switch (name)
		{
			case "EUI_AchiP_02":
			{
				go = mEffectParentTrans.FindChild(name).gameObject;
				// Turning it off and then on re-enables the effect even when it is already active.
				if (go != null)
				{
					go.SetActive(false);
					go.SetActive(true);
				}
				break;
			}
		}
	}

	private void HideEffect(string name, float hideTime)
	{
		if (mEffectParentTrans == null)
		{
			return;
		}
	}

	IEnumerator DealyHideEffect(string name, float hideTime)
	{
		yield return new WaitForSeconds(hideTime);

		GameObject go = null;
		switch (name)
		{
			case "EUI_AchiP_02":
			{
				go = mEffectParentTrans.FindChild(name).gameObject;
				if (go != null)
				{
					go.SetActive(false);
				}

				break;
			}
		}
	}

	public void SetData()
	{
		StopAllCoroutines();

		mDic = MonoSingleton<ActivityOnlineCtl>.Instance.GetDataInTempListA();

		mIcon.Hide();
		RefreshUI();
	}

	private void RefreshUI()
	{
		int curId = 0;
		// If the dictionary is empty, these defaults remain: type 0 and rank -1, which keep the
		// first level text and leave both sprite suffixes empty.
		int curRank = -1;

		// Only the first entry in enumeration order is used; it is removed below so the next round
		// gets another.
		foreach (var curVal in mDic)
		{
			curId = curVal.Key;
			curRank = curVal.Value;
			break;
		}


		string levelStr = "初级";
		string shadowStr = string.Empty;
		string iconStr = string.Empty;
		// The shadow uses the previous rank's letter and the icon the new one: rank 1 gives shadow
		// A and icon B.
		switch (curRank)
		{
			case 0:
				levelStr = "初级";
				shadowStr = "F";
				iconStr = "A";
				break;
			case 1:
				levelStr = "中级";
				shadowStr = "A";
				iconStr = "B";
				break;
			case 2:
				levelStr = "高级";
				shadowStr = "B";
				iconStr = "C";
				break;
			default:
				break;
		}

		mName.SetText(levelStr + ConfigDataT<RCAchieveData>.dataMap[curId].typeName);
		mName.Hide();

		mIconShadow.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<RCAchieveData>.dataMap[curId].iconImg + shadowStr)));
		mIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<RCAchieveData>.dataMap[curId].iconImg + iconStr)));

		if (mDic.ContainsKey(curId))
		{
			mDic.Remove(curId);
		}

		StartCoroutine(DealyPlayEffect());
	}

	IEnumerator DealyPlayEffect()
	{
		PlayEffect("EUI_AchiP_02");

		// Timeline: effect at 0 s, icon and name shown at 0.9 s, HideEffect called at 2.1 s; the
		// reveal also schedules the next round 1.5 s later, at 2.4 s.
		yield return new WaitForSeconds(0.9f);

		PanelHideFun();

		yield return new WaitForSeconds(1.2f);

		HideEffect("EUI_AchiP_02", 0f);
	}

	protected override void OnHide()
	{
		base.OnHide();

		StopAllCoroutines();
	}

	private void ButtonClick(GameObject go)
	{
		if (go == mBtnClose.gameObject)
		{
			// Closing reveals the result right away instead of waiting for the 0.9 s step.
			PanelHideFun();
		}
	}

	private void PanelHideFun()
	{
		mIcon.Show();
		mName.Show();

		StartCoroutine(DealyContinue());
	}

	IEnumerator DealyContinue()
	{
		yield return new WaitForSeconds(1.5f);
		// More pending notices start another round; otherwise the panel hides.
		if (MonoSingleton<ActivityOnlineCtl>.Instance.ListACount > 0)
		{
			SetData();
		}
		else
		{
			Hide();
		}
	}
}
