/*
 * Dialog that shows the text returned by SystemCaller.AboutInfo. It reads that text again on every
 * show and hides itself when its close button is pressed.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using System.Runtime.CompilerServices;
using JsonFx.Json;
using LitJson;

public class RCAboutPanel : UIBoxBase{

    private UIButton mBtnClose;
    private UIText mContent;
    protected override void OnCreate()
    {
        mBtnClose = this.GetElement<UIButton>("BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);

        mContent = this.GetElement<UIText>("Content/Text");
    }
    protected override void OnShow()
    {
        base.OnShow();
        // Setting the text here rather than in OnCreate means each opening shows the current
        // value.
        mContent.SetText(SingletonNoMono<SystemCaller>.Instance.AboutInfo());
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
    }
}
