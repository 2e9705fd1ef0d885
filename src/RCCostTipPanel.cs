/*
 * A cost prompt panel set up by setTip. The tip id picks the button background and title, and
 * decides which parts are visible: the coin part, the fruit part, the cost button and the extra
 * image. The cost amount and the cost-type sprite are written to the body for every id. The stored
 * Tipid later decides what the cost button does: id 1 opens the shop, and any other id opens the
 * egg panel and sets pIsShowPetPanel. Both paths first hide the pet show panel and finish by
 * hiding this panel.
 */
using UnityEngine;
using UGUI;

public class RCCostTipPanel : UIBoxBase
{

	private UIImage mBtnBg;
	private UIImage TitleImg;
	private UIText CostNum;
	private UIImage CostType;
	private UIButton mBtnCost;
	private UIText mBtnCostNum;
	private UIImage mBtnCostType;
	private int Tipid;
	private UIImage CoinDian;
	private UIImage Furit;
	private UIButton mBtnClose;
	private UIImage yuanLingGuoImg;

	protected override void OnCreate ()
	{
		mBtnBg = GetElement<UIImage> ("Commont/mBtnCost");
		TitleImg = GetElement<UIImage> ("Commont/Bg/Title/Image");
		CostNum = GetElement<UIText> ("Commont/Bg/Text");
		CostType = GetElement<UIImage> ("Commont/Bg/Image");
		mBtnCost = GetElement<UIButton> ("Commont/mBtnCost");
		mBtnCost.OnBindEventClick (OnButtonClick);
		mBtnCostNum = GetElement<UIText> ("Commont/mBtnCost/CoinDain/CostNum");
		mBtnCostType = GetElement<UIImage> ("Commont/mBtnCost/CoinDain/Prop");
		CoinDian = GetElement<UIImage> ("Commont/mBtnCost/CoinDain");
		Furit = GetElement<UIImage> ("Commont/mBtnCost/Fuirt");
		mBtnClose = GetElement<UIButton> ("Commont/mBtnClose");
		mBtnClose.OnBindEventClick (OnButtonClick);
		yuanLingGuoImg = GetElement<UIImage>("Commont/Bg/yuanLingGuo");
	}

	protected override void OnShow ()
	{
		base.OnShow ();
	}

	public void setTip (int tipid, int costType, int costNum)
	{
		Tipid = tipid;
		// An id other than 1, 2 or 3 changes no visibility, so whatever a previous call left shown
		// stays shown, but the body cost text and sprite are still updated.
		if (tipid == 1) {
			//设置按钮背景图
			mBtnBg.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/RCat/RCCommon/{0}", "anniu_2")));
			//设置标题
			TitleImg.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/RCat/RCCostTipPanel/{0}", "ts_3")));
			//设置按钮所需产品数量
			mBtnCostNum.SetText (costNum.ToString ());
			//设置按钮消费类型
			mBtnCostType.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/RCat/RCSignPanel/{0}", costType)));
			//设置按钮类型
			CoinDian.Show ();
			Furit.Hide ();
			mBtnCost.Show ();
			yuanLingGuoImg.Hide();
		} else if (tipid == 2) {
		
			// Tip 2 shows the title image again because an earlier tip 3 may have hidden it; tip 1
			// does not do this.
			mBtnBg.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/RCat/RCCommon/{0}", "anniu_1")));
			//设置标题
			TitleImg.Show ();
			TitleImg.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/RCat/RCCostTipPanel/{0}", "ts_2")));
			CoinDian.Hide ();
			Furit.Show ();
			mBtnCost.Show ();
			yuanLingGuoImg.Hide();
		} else if (tipid == 3) {
			
			mBtnBg.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/RCat/RCCommon/{0}", "anniu_1")));
			TitleImg.Hide ();
			yuanLingGuoImg.Show();
			CoinDian.Hide ();
			Furit.Show ();
			// With the cost button hidden for tip 3, mBtnClose is the only way to dismiss the
			// panel here.
			mBtnCost.Hide();
		}
		//设置物品数量
		CostNum.SetText (costNum.ToString ());
		//设置物品
		CostType.SetSprit (ObjectLoader.GetSpriteBySpriteHolder (string.Format ("Image/RCat/RCSignPanel/{0}", costType)));

	}

	protected override void OnButtonClick (GameObject go)
	{
		if (go == mBtnCost.gameObject) {
			// The pet show panel is hidden before the shop or egg page is shown, so the two pages
			// are not open together.
			RCPetShowPanel spc = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPetShowPanel> (null, null); 
			if (spc != null) {
				spc.Hide ();
			}

			if (Tipid == 1) {
				RCShopPanel pc = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCShopPanel> (null, null); 
				pc.Show ();
			} else {
				RCEggPanel pc = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCEggPanel> (null, null); 
				pc.Show ();
				SEHGameData.Instance.pIsShowPetPanel = true;
			}
			Hide ();
		} else if (go == mBtnClose.gameObject) {
			Hide ();
		}
	}

	protected override void OnHide ()
	{
		base.OnHide ();
	}
}
