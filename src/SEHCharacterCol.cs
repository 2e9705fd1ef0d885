/*
 * Holds the character's front and side trigger boxes, found under "Mixed" in Awake, and switches
 * them between a flat roll layout and a standing layout. RollResetColData restores the standing
 * layout; NotifyResetCol does the same and also reactivates the triggers.
 */
using UnityEngine;

public class SEHCharacterCol : MonoBehaviour 
{
	#region 动态变量
	private Transform mTrans;
	private Transform mTransLSide;
	private Transform mTransRSide;
	private Transform mTransFront;

	private Transform mTransWater;
	private Transform mTransProp;

	private BoxCollider mBoxFront;
	private BoxCollider mBoxLSide;
	private BoxCollider mBoxRSide;

	#endregion

	void Awake()
	{
		mTrans = transform;

		// Find returns null for a missing path, so Awake throws if FrontTrigger, LeftSideTrigger
		// or RightSideTrigger is absent.
		mTransLSide = mTrans.Find("Mixed/LeftSideTrigger");
		mTransRSide = mTrans.Find("Mixed/RightSideTrigger");
		mTransFront = mTrans.Find("Mixed/FrontTrigger");

		mTransWater = mTrans.Find("Mixed/WaterTrigger");
		mTransProp = mTrans.Find("Mixed/PropTrigger");

		mBoxFront = mTransFront.GetComponent<BoxCollider>();
		mBoxLSide = mTransLSide.GetComponent<BoxCollider>();
		mBoxRSide = mTransRSide.GetComponent<BoxCollider>();
	}
	/// <summary>
	/// 滚动时候特殊碰撞盒配置
	/// </summary>
	public void RollSetColData()
	{
		// The roll layout moves the box centres 0.6 below their transforms and flattens them to
		// 0.1 high, without moving the transforms themselves.
		mBoxFront.center = new Vector3(0, -0.6f, 0);
		mBoxFront.size = new Vector3(0.65f, 0.1f, 0.1f);

		mBoxLSide.center = new Vector3(0, -0.6f, 0);
		mBoxLSide.size = new Vector3(0.3f, 0.1f, 1);

		mBoxRSide.center = new Vector3(0, -0.6f, 0);
		mBoxRSide.size = new Vector3(0.3f, 0.1f, 1);
	}

	/// <summary>
	/// 滚动结束后重置
	/// </summary>
	public void RollResetColData()
	{
		FrontBoxData();
		SideBoxData();
	}

	/// <summary>
	/// 设置Col
	/// </summary>
	public void NotifyResetCol()
	{
		FrontBoxData();
		SideBoxData();
		ActiveAllTrigger(true);
	}
	/// <summary>
	/// 设置是否所有触发器都可用
	/// </summary>
	public void ActiveAllTrigger(bool value)
	{
		mTransLSide.gameObject.SetActive(value);
		mTransRSide.gameObject.SetActive(value);
		mTransFront.gameObject.SetActive(value);
		// The prop trigger is not part of this toggle.
		mTransWater.gameObject.SetActive(value);
	}
	/// <summary>
	/// 前触发
	/// </summary>
	private void FrontBoxData()
	{
		// The standing layout also sets localPosition, unlike the roll layout, so the full pose is
		// rebuilt.
		mBoxFront.transform.localPosition = new Vector3(0, 0.9f, 0.5f);
		mBoxFront.center = new Vector3(0, 0.15f, 0);
		mBoxFront.size = new Vector3(0.2f, 1.5f, 0.5f);
	}
	/// <summary>
	/// 侧触发
	/// </summary>
	private void SideBoxData()
	{
		mTransLSide.localPosition = new Vector3(-0.6f, 1.05f, 0);
		mBoxLSide.center = new Vector3(0, 0, 0);
		mBoxLSide.size = new Vector3(0.3f, 1.3f, 0.5f);

		mTransRSide.localPosition = new Vector3(0.6f, 1.05f, 0);
		mBoxRSide.center = new Vector3(0, 0, 0);
		mBoxRSide.size = new Vector3(0.3f, 1.3f, 0.5f);
	}
}
