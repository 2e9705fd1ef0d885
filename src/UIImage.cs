using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An element over the node's Image.
/// </summary>
[RequireComponent(typeof(Image))]
public class UIImage : UIElement
{
    private Image _image = null;

    public Image image
    {
        get { return _image; }
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        _image = gameObject.GetComponent<Image>();
    }

    public virtual void SetSprit(Sprite sprite)
    {
        // 界面直接 GetComponent 取得、没经过 GetElement 的图片也要先创建
        Create();
        _image.sprite = sprite;
    }

    public virtual void SetColor(Color color)
    {
        _image.color = color;
    }
}
