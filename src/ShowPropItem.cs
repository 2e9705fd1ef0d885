/*
 * Shows one revealed egg item. Update redraws the icon, the count text, the count badge and the
 * name image every frame from config slot ShowPropId of the current egg type. Setting ShowPropId
 * is therefore enough to change what is shown. The item type selects the sprites from two image
 * folders.
 */
using UnityEngine;

public class ShowPropItem : UIElement
{

	private const string GETPATH = "Image/RCat/RCGetPanel/{0}";
	/// <summary>
	/// The name image is prefixed fh_ plus the item type, so type 7 loads "fh_7".
	/// </summary>
	private const string GETBOXPATH = "Image/RCat/RCGetBoxPanel/fh_{0}";
	private UIImage Prop;
	private UIText PropNum;
	private UIImage PropNumPic;
	private UIImage PropName;
	private UIText PropNumText;
	private RCPlayerData pd = RCPlayerData.Instance;
	public int ShowPropId;

	public ShowPropItem()
	{

	}
	#region implemented abstract members of UIElement


	protected override void OnCreate()
	{ 
		Prop = GetElement<UIImage>("PropBg/Image");
		PropNum = GetElement<UIText>("Text");
		PropNumPic = GetElement<UIImage>("PropNumBg/PropImg");
		PropNumText = GetElement<UIText>("PropNumBg/PropNum");
		PropName = GetElement<UIImage>("PropName");
	}

	protected override void OnShow ()
	{
		base.OnShow ();
	}

	public void initShowPropItem(int propItemid)
	{
	}
	protected override void OnHide ()
	{
		base.OnHide ();
	}
	#endregion

	/// <summary>
	/// This runs even while ShowPropId is still 0, so slot 0 must exist in the config.
	/// </summary>
	private void Update()
	{
		Prop.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETPATH,ConfigDataT<RCEggData>.dataMap[ pd.eggTypeId ].getType[ ShowPropId ])));
		PropNum.SetText("+"+ ConfigDataT<RCEggData>.dataMap[ pd.eggTypeId ].getNum[ ShowPropId ].ToString());

		PropNumPic.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETPATH,ConfigDataT<RCEggData>.dataMap[ pd.eggTypeId ].getType[ ShowPropId ])));
		PropNumText.SetText("+"+ ConfigDataT<RCEggData>.dataMap[ pd.eggTypeId ].getNum[ ShowPropId ].ToString());

		PropName.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETBOXPATH,ConfigDataT<RCEggData>.dataMap[ pd.eggTypeId ].getType[ ShowPropId ])));
	}
}
