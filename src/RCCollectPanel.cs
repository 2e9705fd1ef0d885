/*
 * Runs the knowledge collection screen: a list of atlases built from CollectMainData, a progress
 * bar of collected knowledge with three milestone rewards, and a detail view of up to 20
 * CollectItem cells for one atlas. OnShow builds the atlas list and the detail cells, fills the
 * progress bar, and pops the atlas cards in with a repeating invoke. Picking an atlas is accepted
 * only after that pop-in ends. The pick then fills the detail cells with the atlas's entries,
 * most-known first, and pops them in the same way. CollectMainNum and CollectNum are the counters
 * shared by the two pop-ins.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UGUI;
using SGameEnum;

public class RCCollectPanel : UIBoxBase
{
	private UIImage Mask;
	private UIImage CloseBg;
	private UIImage silder;
	//标记创建的图集题目的个数
	private int CollectMainNum;
	//标记创建题目的个数
	private int CollectNum;
	//创建知识图的件
	private GameObject CollectMainItem;
	//创建知识图长条
	private GameObject CollectMain;
	//大图
	private GameObject Collect;
	//创建图的条目的件
	private GameObject CollectItem;
	private UIButton Reward1;
	private UIButton Reward2;
	private UIButton Reward3;
	private UIText Num;
	//主题按钮
	private UIButton mBtnClose;
	//大图关闭按钮
	private UIButton mBtnCollectClose;
	private float CollectMainShow = 0.1f;
	private float HideTime = 0.3f;
	private float CollectShow = 0.1f;
	//内容页面
	private RectTransform mContent;
	private GridLayoutGroup mGrid;
	//大图的内容父节点
	private RectTransform mContent1;
	private GridLayoutGroup mGrid1;
	//图集id，默认为图集1的id
	private int collectId = 1;
	//Collect中角标栏图集图片
	private UIImage Silde;
	//图像标题
	private UIImage CollectTitle;
	//图集item类型
	private List<CollectItem> CollectItemList = new List<CollectItem> ();
	//collect界面image的列表
	private List<CollectMainItem> CollectMainItemList = new List<CollectMainItem> ();
	private RCPlayerData pd = RCPlayerData.Instance;

	protected override void OnCreate ()
	{
		Mask = GetElement<UIImage> ("Mask");
		CloseBg = GetElement<UIImage> ("Mask/CollectMain/CloseBtn");
		silder = GetElement<UIImage> ("Mask/CollectMain/silder");
		mBtnClose = GetElement<UIButton> ("Mask/CollectMain/CloseBtn/CloseBtn");
		mBtnClose.OnBindEventClick (OnButtonClick);
		mBtnCollectClose = GetElement<UIButton> ("Collect/Mask/CloseBtn");
		mBtnCollectClose.OnBindEventClick (OnButtonClick);

		Silde = GetElement<UIImage> ("Mask/CollectMain/silder/silderBg/Image");

		CollectMainItem = transform.FindChild ("Mask/CollectMain/CollectMainList/Collect/Viewport/Content/item").gameObject;
		CollectMainItem.SetActive (false);
		mContent = transform.FindChild ("Mask/CollectMain/CollectMainList/Collect/Viewport/Content").GetComponent <RectTransform> ();
		mGrid = mContent.GetComponent<GridLayoutGroup> ();
		mContent1 = transform.FindChild ("Collect/BodyCollect/BodyCollect/Viewport/Content").GetComponent <RectTransform> ();
		mGrid1 = mContent1.GetComponent<GridLayoutGroup> ();
		Collect = transform.FindChild ("Collect").gameObject;
		Collect.SetActive (false);
		CollectMain = transform.FindChild ("Mask/CollectMain").gameObject;

		CollectItem = transform.FindChild ("Collect/BodyCollect/BodyCollect/Viewport/Content/item").gameObject;
		CollectItem.SetActive (false);

		//按钮
		Reward1 = GetElement<UIButton> ("Mask/CollectMain/silder/reward/reward20/lqBtn");
		Reward1.OnBindEventClick (OnButtonClick);
		Reward2 = GetElement<UIButton> ("Mask/CollectMain/silder/reward/reward80/lqBtn");
		Reward2.OnBindEventClick (OnButtonClick);
		Reward3 = GetElement<UIButton> ("Mask/CollectMain/silder/reward/reward150/lqBtn");
		Reward3.OnBindEventClick (OnButtonClick);


		Num = GetElement<UIText> ("Mask/CollectMain/silder/Num");
		CollectTitle = GetElement<UIImage> ("Collect/Mask/Bg/Title/Image");
	}

	protected override void OnShow ()
	{
		Show ();

		SingletonNoMono<SystemCaller>.Instance.DisplayBannerNotify ("1");

		//图集item标记默认为0
		CollectMainNum = 0;
		//初始化collect界面
		initCollectMainItem ();
		//初始化滑动条
		Silde.image.fillAmount = (float)pd.knowledgeNum / (float)pd.knowledgeList.Count;
		// The fill above is knowledge found over all entries, so 30 of 150 gives 0.2. The label
		// shows the found count in color over the total.
		Num.SetText ("<color=#5d59ff>" + pd.knowledgeNum.ToString () + "</color>" + "/" + pd.knowledgeList.Count);
		//初始化collectmain界面
		initCollectitem ();
		Mask.GetComponents<UITweenPosition> () [0].ResetToBeginning ();
		Mask.GetComponents<UITweenPosition> () [0].enabled = true;

		CloseBg.GetComponent<UITweenScale> ().ResetToBeginning ();
		CloseBg.GetComponent<UITweenScale> ().enabled = true;

		silder.GetComponent<UITweenScale> ().ResetToBeginning ();
		silder.GetComponent<UITweenScale> ().enabled = true;

		// Ticks every 0.1 seconds until collectMainItemShow cancels it; collectMainClick waits for
		// this to finish.
		InvokeRepeating ("collectMainItemShow", 0, CollectMainShow);

		SingletonNoMono<SystemCaller>.Instance.OnEvent ("CollectPanel", "0", "0");
		SingletonNoMono<SystemCaller>.Instance.DisplayBannerNotify ("1");
	}

	//初始化collect界面
	private void SetContentSize ()
	{
		Vector2 v = mContent.sizeDelta;
		int countId = CollectMainData.dataMap.Keys.Count;
		// Two atlases per row using integer division, so 7 atlases give 3 rows.
		int count = countId / 2;
		v.y = count * (mGrid.spacing.y + mGrid.cellSize.y);
		mContent.sizeDelta = v;
	}

	//初始化collectmain界面
	private void SetContentsSize (int id, GridLayoutGroup Grid, RectTransform content)
	{
		Vector2 v = content.sizeDelta;
		int Count = CollectMainData.dataMap [id].MainNum;

		int countId;

		// Rounds MainNum up to even before halving: 9 entries become 10, giving 5 rows, plus 220
		// of extra height.
		if (Count % 2 == 0) {
			countId = Count;

		} else {
			countId = Count + 1;

		}

		v.y = countId / 2 * (Grid.spacing.y + Grid.cellSize.y) + 220f;
		content.sizeDelta = v;

		// Resets the content position, which moves the detail list back to its start.
		content.localPosition = new Vector3 (10f, 0f, 0f);
	}

	private void initCollectMainItem ()
	{
		//CollectMainItemList借口item数组
		CollectMainItemList.Clear ();
		//获取数据库中题库的个数
		for (int i = 0; i < CollectMainData.dataMap.Keys.Count; i++) {
			CollectMainItem temp = null;
			temp = AddElement<CollectMainItem> (CollectMainItem, string.Format ("CollectItem{0}", i));
			temp.Show ();
			//题库id
			temp.Collectinit (i + 1);
			// Atlas ids passed to the items run from 1 to Count, and each item's list index is id
			// - 1, which collectMainClick relies on.
			temp.OnCollectMainClick = collectMainClick;
			CollectMainItemList.Add (temp);
		}

		SetContentSize ();
	}

	private void initCollectitem ()
	{
		CollectItemList.Clear ();
		CollectItem temp = null;
		//题目为20个，循环创建
		for (int i = 1; i <= 20; i++) {

			// Twenty cells are built on each show, and collectMainClick fills them by offset into
			// an atlas's Range.
			temp = AddElement<CollectItem> (CollectItem, string.Format ("BodyItem{0}", i));
			temp.Show ();
			CollectItemList.Add (temp);

		}

		SetContentsSize (collectId, mGrid1, mContent1);
	}

	private List<int> Sort (int id)
	{
		List<int> BoxTypeList = new List<int> ();
		// Collects every entry id in the atlas's inclusive Range, then runs a selection pass that
		// moves the id with the largest knowledgeList value into each position. The ids are used
		// as 1-based indexes into knowledgeList. Values 0, 2 and 1 for ids 21, 22 and 23 end as
		// 22, 23, 21.
		for (int i = CollectMainData.dataMap [id].Range [0]; i <= CollectMainData.dataMap [id].Range [1]; i++) {
			BoxTypeList.Add (i);
		}
		for (int i = 0; i < BoxTypeList.Count; i++) {
			int min = i;
			for (int j = min + 1; j < BoxTypeList.Count; j++) {
				if (pd.knowledgeList [BoxTypeList [min] - 1] < pd.knowledgeList [BoxTypeList [j] - 1]) {
					min = j;
				}
			}

			if (min != i) {
				int tmp = BoxTypeList [min];
				BoxTypeList [min] = BoxTypeList [i];
				BoxTypeList [i] = tmp;
			}
		}

		return BoxTypeList;
	}

	private void collectMainClick (int collectid)
	{




		// Accepts the click only once the atlas pop-in is done. With N atlases the content holds
		// the template plus N cards, so the invoke stops at index N and the counter then reads N +
		// 1.
		if (CollectMainNum == CollectMainData.dataMap.Keys.Count + 1) {
			//标记大图中item获得的小知识数量计数器清零
			CollectNum = 0;
			//设定collectId为用户选择的图集题目单位
			collectId = collectid;
			//判断是否拥有该图集里的知识
			if (int.Parse (pd.knowledgeNumList [collectid - 1].Split ('|') [1]) > 0) {
				//如果有改图集的小知识，就显示出大图
				Collect.SetActive (true);
				// Opens when the second '|'-separated field of this atlas's knowledgeNumList entry
				// parses above 0; the cells below are filled either way.
				CollectMain.SetActive (false);

			} else {
				//否则，给出提示
				UIManager.Instance.ShowTip (null, null, EnumDataDef.TipType.CollectMainPanel, "去跑酷捡到相关小知识才能解锁图鉴哦！");
				Collect.SetActive (false);
				CollectMain.SetActive (true);

			}

			// The cell index is the id minus Range[0], and its label is that plus 1. For example,
			// Range 21 to 35 fills cells 0 to 14, labelled 1 to 15, each with the sorted id at the
			// same position. Sort is rerun for every cell.
			for (int i = CollectMainData.dataMap [collectid].Range [0]; i <= CollectMainData.dataMap [collectid].Range [1]; i++) {

				// 查到用户当前题库中的小知识，最新的在前边
				CollectItemList [i - CollectMainData.dataMap [collectid].Range [0]].initCollect (Sort (collectid) [i - CollectMainData.dataMap [collectid].Range [0]], i - CollectMainData.dataMap [collectid].Range [0] + 1);
			}

			for (int i = 0; i < CollectItemList.Count; i++) {
				// Cells from MainNum onward are hidden; the rest are shown.
				if (i >= CollectMainData.dataMap [collectid].MainNum) {

					CollectItemList [i].Hide ();
				} else {
					CollectItemList [i].Show ();
				}
			}

			SetContentsSize (collectid, mGrid1, mContent1);

			//取消图集小红点提示
			pd.KnowNews [collectid - 1] = false;

			//修改Collect标题前左上角的图片
			CollectTitle.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/RCat/RCCollectPanel/{0}", string.Format ("CT_{0}", collectid))));
			//隐藏collectmain标题前的小红点
			CollectMainItemList [collectid - 1].tagImg.Hide ();

			// The first tweener on the detail view plays its opening animation; the close button
			// plays the second.
			Collect.GetComponents<UITweenerBase> () [0].ResetToBeginning ();
			Collect.GetComponents<UITweenerBase> () [0].enabled = true;
			// Starts the detail pop-in, which collectItemShow cancels when done.
			InvokeRepeating ("collectItemShow", 0, CollectShow);
		}
	}


	//延时关闭界面
	IEnumerator HideShow (float time)
	{
		yield return new WaitForSeconds (time);
		SEHGameData.Instance.IsClickMainPanelBtn = false;
		Hide ();
	}

	protected override void OnButtonClick (GameObject go)
	{
		//CollectMain回首按钮
		if (go == mBtnClose.gameObject) {
			Mask.GetComponents<UITweenPosition> () [1].ResetToBeginning ();
			Mask.GetComponents<UITweenPosition> () [1].enabled = true;
			// Hides after HideTime so the closing tween can play.
			StartCoroutine (HideShow (HideTime));
		} else if (go == mBtnCollectClose.gameObject) {
			CollectMain.gameObject.SetActive (true);
			//播放动画，动画结束销毁大图
			Collect.GetComponents<UITweenerBase> () [1].ResetToBeginning ();
			Collect.GetComponents<UITweenerBase> () [1].enabled = true;
		} else if (go == Reward1.gameObject) {
			// Milestones sit at 20, 80 and 150 pieces of knowledge. The first two add item 20004
			// or 20005 in an amount equal to the threshold, and each button hides after paying.
			if (pd.knowledgeNum >= 20) {
				pd.AddAll (20004, 20);
				Reward1.Hide ();
			}
		} else if (go == Reward2.gameObject) {
			if (pd.knowledgeNum >= 80) {
				pd.AddAll (20005, 80);
				Reward2.Hide ();
			}
		} else if (go == Reward3.gameObject) {
			if (pd.knowledgeNum >= 150) {
				// The third milestone sets egg type 2 and calls setPetSkill before showing the box
				// panel, but only when that panel could be created. The button hides either way.
				RCGetBoxPanel pc = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetBoxPanel> (null, null); 
				if (pc != null) {
					pd.eggTypeId = 2;
					pd.setPetSkill ();
					pc.Show ();
				}
				Reward3.Hide ();
			}
		}
	}

	protected override void OnHide ()
	{
		Hide ();
		SEHGameData.Instance.IsClickMainPanelBtn = false;
		SEHGameData.Instance.ShowAdvertisemenPanel ();
	}

	private void collectMainItemShow ()
	{
		if (CollectMainItemList.Count > 0) {
			// Same stop rule as the challenge list: it cancels at the last child but still
			// animates it. CancelInvoke with no arguments stops every Invoke on this component.
			if (CollectMainNum == mContent.childCount - 1 && CollectMain != null) {
				CancelInvoke ();
			}

			if (mContent.GetChild (CollectMainNum).name != "item") {
				

				mContent.GetChild (CollectMainNum).GetChild (0).gameObject.GetComponent <UITweenScale> ().ResetToBeginning ();
				mContent.GetChild (CollectMainNum).GetChild (0).gameObject.GetComponent <UITweenScale> ().enabled = true;
			}
			CollectMainNum++;
		}

	}

	private void collectItemShow ()
	{
		//CollectNum计数器等于当前图集的图片上限，即完成创建工作
		if (CollectNum == CollectMainData.dataMap [collectId].MainNum) {
			//取消invoke repeat的计时向下执行
			CancelInvoke ();
		}
		// Children named item are the hidden template and get no animation.
		if (mContent1.GetChild (CollectNum).name != "item") {
			//播放动画
			mContent1.GetChild (CollectNum).GetChild (0).gameObject.GetComponent <UITweenerBase> ().ResetToBeginning ();
			mContent1.GetChild (CollectNum).GetChild (0).gameObject.GetComponent <UITweenerBase> ().enabled = true;
		}
		CollectNum++;
	}
}
