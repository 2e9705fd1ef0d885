/*
 * A single entry in the home shop list. InitItem stores the RCHomeData config id and loads that
 * entry's prop sprite from the HOMEPATH folder. The buy and show buttons pass that id to whichever
 * delegate the owner has assigned.
 */
using UnityEngine;
using UGUI;

public class RCHomeItem :UIElement
{
	private const string GETPATH = "Image/RCat/RCGetPanel/{0}";
	private const string HOMEPATH = "Image/RCat/RCHomePanel/{0}";
	private UIButton mBtnBuy;
	private UIButton mBtnShow;

	private UIImage mImgProp;
	private UIImage mImgHad;
	private UIImage mImgMask;
	private int mId;
	public delegate void VoidDelegate (int id);
	public VoidDelegate OnItemBuy;
	public VoidDelegate OnItemShow;

    private RCPlayerData pd;


    private UIImage mImgCost;
    private UIText mTxtCostNum;

	public int pId{
		get{ return mId;}
	}

	protected override void OnCreate(){
		mBtnBuy = GetElement<UIButton> ("BtnBuy");
		mBtnBuy.OnBindEventClick (ButtonClick);
		mBtnShow = GetElement<UIButton> ("BtnShow");
		mBtnShow.OnBindEventClick (ButtonClick);
		mImgProp = GetElement<UIImage> (string.Empty);
		mImgHad = GetElement<UIImage> ("ImgHad");
		mImgMask = GetElement<UIImage> ("Mask");
        mImgCost = GetElement<UIImage>("BtnBuy/Prop");
        mTxtCostNum = GetElement<UIText>("BtnBuy/Num");
	}

	/// <summary>
	/// InitItem must be called before RefreshUI. Until then mId is 0, and RefreshUI would look up
	/// config entry 0.
	/// </summary>
	public void InitItem(int id){
		mId = id;
		RefreshUI ();
	}
	/// <summary>
	/// Builds the sprite path by placing the config's pPropImg into HOMEPATH. The id must exist in
	/// the RCHomeData dataMap.
	/// </summary>
	public void RefreshUI(){
        pd = RCPlayerData.Instance;

        mImgProp.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(HOMEPATH, ConfigDataT<RCHomeData>.dataMap[mId].pPropImg)));
	}

	/// <summary>
	/// Each button reports this item's id. If the matching delegate is unassigned, the click is
	/// ignored.
	/// </summary>
	void ButtonClick(GameObject go){
		if (go == mBtnBuy.gameObject) {
			if (OnItemBuy != null) {
				OnItemBuy (mId);
			}
		}
		else if (go == mBtnShow.gameObject) {
			if (OnItemShow != null) {
				OnItemShow (mId);
			}
		}
	}
}
