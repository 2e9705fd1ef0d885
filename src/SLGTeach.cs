/*
 * A closable panel: showing it replays the scale-in tween, and the close button plays the
 * scale-out tween, which hides the panel when it finishes.
 */
using UnityEngine;
using UnityEngine.Events;

public class SLGTeach : UIElement
{
    private UIButton mBtnClose;

    private UGUI.UITweenScale mInAni;
    private UGUI.UITweenScale mOutAni;

    protected override void OnCreate()
    {
        mBtnClose = GetElement<UIButton>("Content/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);

        // The order of the tween components on Content matters: the first is the show tween and
        // the second the close tween.
        mInAni = transform.FindChild("Content").GetComponents<UGUI.UITweenScale>()[0];
        mOutAni = transform.FindChild("Content").GetComponents<UGUI.UITweenScale>()[1];
        // The close tween starts disabled so it does not play, and hide the panel, when the panel
        // first appears.
        this.mOutAni.enabled = false;

        mOutAni.AddOnFinished(HidePanel);
    }

    private void HidePanel(UGUI.UITweenerBase ui)
    {
        Hide();
    }

    protected override void OnShow()
    {
        base.OnShow();
        this.mInAni.enabled = true;
        this.mInAni.ResetToBeginning();
        this.mOutAni.enabled = false;
    }

    void OnButtonClick(GameObject go)
    {
        if (go == this.mBtnClose.gameObject)
        {
            this.mOutAni.enabled = true;
            this.mOutAni.ResetToBeginning();
        }
    }
}
