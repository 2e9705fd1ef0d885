/*
 * Shows one collection entry in a list. Collectinit must run before the item is used: it reads the
 * player's progress string for the entry and its CollectMainData row, picks the unlocked picture
 * or a placeholder, writes the "count/MainNum" text and toggles the tag image from KnowNews. A
 * click on the button passes the stored id to whatever handler is assigned to OnCollectMainClick.
 */
using UnityEngine;
using UGUI;
using SGameEnum;

public class CollectMainItem : UIElement
{
	//选择题目背景
	private UIImage Common;
	//解锁的图
	private UIImage UnLock;
	//小知识id
	private int CollectId;
	private UIButton PicBtn;
	private UIText KnowNum;
	public UIImage tagImg;
	public delegate void CollectMainDelegate(int id);
	public CollectMainDelegate OnCollectMainClick;
	private RCPlayerData pd = RCPlayerData.Instance;


	protected override void OnCreate ()
	{
		Common = GetElement<UIImage> ("Common");
		UnLock = GetElement<UIImage> ("Common/UnLock/UnLockbg");
		PicBtn = GetElement<UIButton> ("Common/Btn");
		KnowNum = GetElement<UIText> ("Common/UnLock/Text");
		tagImg = GetElement<UIImage> ("Common/tag");
		PicBtn.OnBindEventClick (OnButtonClick);
	}

	protected override void OnShow ()
	{
		base.Show ();
	}

	//初始化
	public void Collectinit (int collectid)
	{
		Common.transform.localScale = new Vector3 (0f, 0f, 0f);
		CollectId = collectid;

		// collectid is 1-based for the player lists, so id 3 reads index 2; a stored "a|5" gives 5
		// > 0 and loads the named picture, while "a|0" falls back to the fixed sprite.
		if (int.Parse (pd.knowledgeNumList [collectid - 1].Split ('|') [1]) > 0) {
			
			UnLock.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/RCat/RCCollectPanel/{0}", CollectMainData.dataMap [CollectId].name)));
		} else {
			UnLock.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/RCat/RCCollectPanel/{0}", "sj_18")));
		}

		// With a second field of 5 and MainNum 12 this shows "5/12"; the '/' char is joined as
		// text.
		KnowNum.SetText (pd.knowledgeNumList [collectid - 1].Split ('|') [1] + '/' + CollectMainData.dataMap [collectid].MainNum.ToString ());

		if (pd.KnowNews [collectid - 1]) {
			tagImg.Show ();
		} else {
			tagImg.Hide ();
		}
	}

	void OnButtonClick (GameObject go)
	{
			if (OnCollectMainClick != null) {
			OnCollectMainClick.Invoke (CollectId);
		}
	}

	protected override void OnHide ()
	{

		Hide ();
	}
}
