/*
 * Wraps this element's RawImage, caching it on creation and forwarding color, texture and
 * native-size calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRawImage : UIElement
{
    private RawImage _rawImage = null;

    public RawImage rawImage
    {
        get { return _rawImage; }
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        // The other methods use this cached component, so OnCreate must run first.
        _rawImage = gameObject.GetComponent<RawImage>();
    }

    public virtual void SetColor(Color color)
    {
        _rawImage.color = color;
    }

    public virtual void SetTexture(Texture texture)
    {
        _rawImage.texture = texture;
    }

    public virtual void ResetSize()
    {
        _rawImage.SetNativeSize();
    }
}
