/*
 * Mood label placed over the current role. On show it hides the image and text, waits 0.7 s, then
 * moves itself over the role model's screen position and shows them. SetRoleManager must be called
 * before that delay ends, or the position stays unchanged. OnHide stops the pending delay.
 */
using System.Collections;
using UnityEngine;

public class UIMainMood : UIElement
{
	private UIImage mMoodImg;
	private UIText mMoodTxt;

	private CJRoleManage mRoleManager;

	private RCPlayerData pd;

	private RectTransform mRectTrans;

	protected override void OnCreate()
	{
		mMoodImg = GetElement<UIImage>("BG");
		mMoodTxt = GetElement<UIText>("Text");

		mRectTrans = GetComponent<RectTransform>();
	}

	public void SetRoleManager(CJRoleManage roleManager)
	{
		mRoleManager = roleManager;
	}
	
	// UI载入
	protected override void OnShow()
	{
		base.OnShow();

		pd = RCPlayerData.Instance;

		mMoodImg.Hide();
		mMoodTxt.Hide();

		RefreshMood();
		StartCoroutine(DealyInit());
	}

	private void RefreshMood()
	{
	}

	private IEnumerator DealyInit()
	{
		yield return new WaitForSeconds(0.7f);

		InitPos();

		mMoodImg.Show();
		mMoodTxt.Show();
	}

	private void InitPos()
	{
		if (mRoleManager == null)
		{
			return;
		}

		if (mRectTrans == null)
		{
			return;
		}

		RectTransform canvasRT = UIManager.Instance.pCanvase.GetComponent<RectTransform>();
		Camera canvasCamera = UIManager.Instance.pCanvase.worldCamera;

		// The role index selects both the model in pModelList and its offset; an index past the
		// end of pMoodOffsetPos falls back to the offset at 0.
		int index = SingletonNoMono<MainSceneDef>.Instance.GetRoleIndex(pd.pInGameModelName);
		// The model's world position becomes screen pixels through the active scene camera. It is
		// then mapped into the canvas rect's local coordinates through the canvas camera, and the
		// per-role offset is added in those units.
		Vector2 value = UISceneCameraManager.Instance.GetActiveCam().WorldToScreenPoint(mRoleManager.pModelList[index].pTransform.position);
		Vector2 posOut = TransformUIPos(value, canvasRT, canvasCamera);

		Vector2 offsetPos = SingletonNoMono<MainSceneDef>.Instance.pMoodOffsetPos[index < SingletonNoMono<MainSceneDef>.Instance.pMoodOffsetPos.Length ? index : 0];
		Vector2 viewPos = new Vector2(posOut.x + offsetPos.x, posOut.y + offsetPos.y);

		mRectTrans.anchoredPosition = viewPos;
	}

	private Vector2 TransformUIPos(Vector2 value, RectTransform canvasRT, Camera canvasCamera)
	{
		Vector2 posOut = Vector2.zero;

		RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRT, value, canvasCamera, out posOut);
		return posOut;
    }

	protected override void OnHide()
	{
		base.OnHide();

		StopAllCoroutines();
    }
}
