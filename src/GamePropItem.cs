/*
 * Shows one game prop from RCPlayerData.GamePropList, whose entry at id has the form
 * "sprite|amount". The sprite is loaded from the RCGetPanel folder and the amount is shown with a
 * leading plus.
 */
using UnityEngine;
using UGUI;
using System;

public class GamePropItem : UIElement {
    #region Model
    UIImage PropImg;
    UIText PropNum;
    RCPlayerData pd = RCPlayerData.Instance;
    #endregion
    #region override UI
    protected override void OnCreate()
    {
        PropImg = GetElement<UIImage>("Prop");
        PropNum = GetElement<UIText>("PropNum");
    }
    #endregion

    public void initGameItem(int id)
    {
        // For example, an entry "x|3" shows sprite x and the text "+3".
        PropImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCGetPanel/{0}", pd.GamePropList[id].Split('|')[0])));
        PropNum.SetText("+" + pd.GamePropList[id].Split('|')[1]);
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }
}
