/*
 * Shows a task reward given as "type:count" and adds that amount to RCPlayerData when initProp
 * runs.
 */
using UnityEngine;
public class TaskPropItem : UIElement{
	private UIImage PropImg;
	private UIText PropNum;

	public TaskPropItem()
	{

	}

	#region implemented abstract members of UIElement

	protected override void OnCreate(){
		PropImg = GetElement<UIImage>("PropAward/PropAward");
		PropNum = GetElement<UIText>("PropAward/Text");
	}

	/// <summary>
	/// A reward string of "12:5" shows icon 12 and "+5", and calls AddAll(12, 5).
	/// </summary>
	public void initProp(string str,int taskId){
		PropImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCGetPanel/{0}",str.Split(':')[0])));
		PropNum.SetText("+"+str.Split(':')[1]);
		RCPlayerData.Instance.AddAll(int.Parse(str.Split(':')[0]),int.Parse(str.Split(':')[1]));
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
}
