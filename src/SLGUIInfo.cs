/*
 * Looks up the status image and text under TopBG when created; showing adds nothing beyond the
 * base behaviour.
 */
using UnityEngine;

public class SLGUIInfo : UIElement
{
    private const string PATH = "Image/RCat/RCSLGPanel/{0}";
    UIImage mStatue;
    UIText mText;

    protected override void OnCreate()
    {
        mStatue = GetElement<UIImage>("TopBG/Statue");
        mText = GetElement<UIText>("TopBG/Text");
    }

    protected override void OnShow()
    {
        base.OnShow();
    }
}
