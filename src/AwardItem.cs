/*
 * Shows one reward of an RCHDTaskData entry. The entry's first getAward string is split on '|'
 * into entries; entry AwardNum is split on ':' into a sprite name and the amount text.
 */
using UGUI;
using UnityEngine;
using System;

public class AwardItem : UIElement
{
    #region Model
    UIImage AwardImg;
    UIText AwardText;
    #endregion
    #region override UI
    protected override void OnCreate()
    {
        AwardImg = GetElement<UIImage>("PropAward");
        AwardText = GetElement<UIText>("PropAward/Text");
    }
    #endregion

    /// <summary>
    /// AwardNum is a zero-based index, so "a:5|b:2" with AwardNum 1 shows sprite b and text 2.
    /// </summary>
    public void initAwardItem(int taskid, int AwardNum)
    {
        AwardImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCGetPanel/{0}", ConfigDataT<RCHDTaskData>.dataMap[taskid].getAward[0].Split('|')[AwardNum].Split(':')[0])));
        AwardText.SetText(ConfigDataT<RCHDTaskData>.dataMap[taskid].getAward[0].Split('|')[AwardNum].Split(':')[1]);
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
