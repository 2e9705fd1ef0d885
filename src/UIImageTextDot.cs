using UnityEngine;

/// <summary>
/// One reward entry cloned from a template: the item's icon on child "Item" and its count on child
/// "Num".
/// </summary>
public class UIImageTextDot : UIElement
{
    private UIImage mImgItem;
    private UIText mTxtNum;

    protected override void OnCreate()
    {
        mImgItem = GetElement<UIImage>("Item");
        mTxtNum = GetElement<UIText>("Num");
    }

    /// <summary>
    /// Shows the sprite named by id in the folder path and the count num; isShowNum false hides
    /// the count. panel is the screen that lists the entry.
    /// </summary>
    public void refresh(string path, int id, string num, bool isShowNum, UIBoxBase panel = null)
    {
        mImgItem.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(path + id));
        mTxtNum.SetText(num);
        if (isShowNum)
        {
            mTxtNum.Show();
        }
        else
        {
            mTxtNum.Hide();
        }
    }
}
