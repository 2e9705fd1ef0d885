/*
 * A short-lived effect panel. Each show restarts its UITweenPosition from the beginning, and
 * Update hides the panel once CloseTimer reaches TestTimer seconds (1 by default). PlayEffect
 * restarts a named child of the Effect node and starts a coroutine that turns it off and hides the
 * panel after 0.5 s for "Cut" or 0.3 s for "EUI_MainP_01". Hiding stops any pending coroutines.
 */
using UnityEngine;
using UGUI;
using System.Collections;
using System.Collections.Generic;

public class RCCutPanel : UIBoxBase
{
	private UITweenPosition temp;
	public float TestTimer = 1f;
	private float CloseTimer;

	//特效根节点
	private Transform mTransEffect;
	//特效图标映射
	static Dictionary<string, int> effectIconMap;
	//单局 特效ID集合
	static Dictionary<string, int> effectIdMap;

	protected override void OnCreate ()
	{
		//特效根节点
		mTransEffect = transform.FindChild ("Effect");

		temp = GetComponent<UITweenPosition> ();
	}

	protected override void OnShow ()
	{
		base.OnShow ();

		temp.SetEndToCurrentValue ();
		temp.enabled = true;
		temp.ResetToBeginning ();
	}

	void Update ()
	{
		
		// CloseTimer is reset only here and not in OnShow, so time counted before an earlier hide
		// carries into the next showing.
		CloseTimer += Time.deltaTime;
		if (CloseTimer >= TestTimer) {
			CloseTimer = 0;
			Hide ();
		}
	}

	void ResetAllEffect ()
	{
		//遍历所有特效根节点子特效，设置为隐藏状态
		for (int i = 0, count = mTransEffect.childCount; i < count; ++i)
			mTransEffect.GetChild (i).gameObject.SetActive (false);
	}

	protected override void OnHide ()
	{
		base.OnHide ();
		StopAllCoroutines ();
	}

	/// <summary>
	/// 播放特效
	/// </summary>
	/// <param name="name">名称</param>
	/// <param name="arg">参数</param>
	public void PlayEffect (string name, System.Object arg = null)
	{
		switch (name) {
		case "Cut":
			GameObject go = mTransEffect.FindChild (name).gameObject;
			// Turning the effect off and on again restarts it even if it is already playing.
			go.SetActive (false);
			go.SetActive (true);
			HideEffect (name, 0.5f);
			break;
		case "EUI_MainP_01":
			go = mTransEffect.FindChild (name).gameObject;
			go.SetActive (false);
			go.SetActive (true);
			// The renderer is drawn one order above the panel's canvas so the effect appears over
			// it.
			go.transform.GetChild (0).GetChild (0).GetComponent<Renderer> ().sortingOrder = pCanvas.renderOrder + 1;
			//特效左右反向
			go.transform.localScale = new Vector3 ((bool)arg ? 1 : -1, 1, 1);

			HideEffect (name, 0.3f);
			break;
		}



	}
	/// <summary>
	/// 隐藏特效
	/// </summary>
	/// <param name="name">名称</param>
	/// <param name="hideTime">多久隐藏</param>
	public void HideEffect (string name, float hideTime)
	{
		StartCoroutine (DealyHideEffect (name, hideTime));
	}

	//隐藏方法
	private IEnumerator DealyHideEffect (string name, float hideTime)
	{
		yield return new WaitForSeconds (hideTime);
		switch (name) {
		case "Cut":
			GameObject go = mTransEffect.FindChild (name).gameObject;
			go.SetActive (false);
			Hide ();

			break;
		case "EUI_MainP_01":
			go = mTransEffect.FindChild (name).gameObject;
			go.SetActive (false);
			Hide ();
			break;
		}
	}
}
