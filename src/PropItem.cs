/*
 * Shows one item slot of the current egg's RCEggData entry as an icon and a "+count" label, filled
 * in once by initPropItem.
 */
using UnityEngine;


public class PropItem : UIElement
{

	private const string GETPATH = "Image/RCat/RCGetPanel/{0}";
	private UIImage Prop;
	private UIText PropNum;
	private RCPlayerData pd = RCPlayerData.Instance;


	public PropItem()
	{

	}
	#region implemented abstract members of UIElement


	protected override void OnCreate()
	{ 
		Prop = GetElement<UIImage>("Prop");
		PropNum = GetElement<UIText>("PropNum");
	}

	protected override void OnShow ()
	{
		base.OnShow ();
	}

	protected override void OnHide ()
	{
		base.OnHide ();
	}
	#endregion


	/// <summary>
	/// The icon path is built from the slot's item type, so a getType[propId] of 12 loads
	/// "Image/RCat/RCGetPanel/12". propId must be a valid index into both getType and getNum.
	/// </summary>
	public void initPropItem(int propId)
	{
				Prop.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETPATH,ConfigDataT<RCEggData>.dataMap[ pd.eggTypeId ].getType[propId])));
				PropNum.SetText("+"+ ConfigDataT<RCEggData>.dataMap[ pd.eggTypeId ].getNum[propId].ToString());
	}
}
