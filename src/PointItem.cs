/*
 * Shows its child image only when the id passed to InitPoint equals the player data's current map
 * id, and hides it otherwise.
 */
using UGUI;
using UnityEngine;

public class PointItem : UIElement
{
	private UIImage Image;
	private RCPlayerData pd = RCPlayerData.Instance;
	protected override void OnCreate()
	{
		Image = base.GetElement<UIImage>("Image");
	}
	public void InitPoint(int id)
	{
		if (id == pd.MapId)
		{
			Image.Show();
		}
		else
		{
			Image.Hide();
		}
	}
	protected override void OnShow()
	{
		base.Show();
	}
	protected override void OnHide()
	{
		base.Hide();
	}
}
