using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An image that can be switched between its own colours and a grey look.
/// </summary>
[RequireComponent(typeof(Image))]
public class UIGrayImage : UIElement
{
    // Folder of the sprites that SetContentPath names; set on the prefab.
    public string mContentPath = "Image/RCat/";

    private Image mImage;
    private Color mColor;

    protected override void OnCreate()
    {
        mImage = GetComponent<Image>();
        mColor = mImage.color;
    }

    /// <summary>
    /// Shows the sprite of that name from mContentPath.
    /// </summary>
    public void SetContentPath(string name)
    {
        mImage.sprite = ObjectLoader.GetSpriteBySpriteHolder(mContentPath + name);
    }

    public void SetToGray()
    {
        mImage.color = new Color(0.5f, 0.5f, 0.5f, mColor.a);
    }

    public void SetToColor()
    {
        mImage.color = mColor;
    }
}
