/*
 * Shows one knowledge entry in the collection detail view and lets the player claim a one-off
 * random reward for it. The panel calls initCollect with an entry id that starts at 1. That id
 * indexes CollectData directly, and indexes the player's knowledgeList and CollectKnowNews arrays
 * at id - 1. CollectKnowNews decides whether the claim button appears. Clicking the button grants
 * a random CollectPropData reward through GetProp, then clears the flag so the button stays hidden
 * on later refreshes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Config row for one knowledge entry. The WContent fields are drawn in one color and the RContent
/// fields in a highlight color, interleaved 1, 1, 2, 2, 3, 3.
/// </summary>
public class CollectData : ConfigDataT<CollectData>
{
    public static readonly string fileName = "Data/XML/RCXML/CollectData";

    public string WContent1 { get; set; }
    public string RContent1 { get; set; }
    public string WContent2 { get; set; }
    public string RContent2 { get; set; }
    public string WContent3 { get; set; }
    public string RContent3 { get; set; }
}
public class CollectItem : UIElement
{
    private UIText Content;
    private UIImage LockImg;
    private UIButton mBtnLq;
    private UIImage Tick;
    private UIImage Tag;
    private UIText Id;
    private UIImage Common;
    RCPlayerData pd = RCPlayerData.Instance;
    private int Collectid;

    protected override void OnCreate()
    {
        Content = GetElement<UIText>("Common/Content");
        LockImg = GetElement<UIImage>("Common/Lock");
        mBtnLq = GetElement<UIButton>("Common/mBtnLq");
        mBtnLq.OnBindEventClick(ButtonClick);
        Tag = GetElement<UIImage>("Common/tag");
        Tag.Hide();
        Tick = GetElement<UIImage>("Common/tick");
        Id = GetElement<UIText>("Common/id");
        Common = GetElement<UIImage>("Common");
    }
    protected override void OnShow()
    {
        Show();
    }
    public void initCollect(int id, int ListId)
    {
        Collectid = id;
        // Builds one rich-text string of six colored runs in the order W1, R1, W2, R2, W3, R3. A
        // field that is empty still leaves its color tags in place.
        Content.SetText("<color=#602819>" + ConfigDataT<CollectData>.dataMap[id].WContent1 +
            "</color><color=#ff4e00>" + ConfigDataT<CollectData>.dataMap[id].RContent1 +
            "</color><color=#602819>" + ConfigDataT<CollectData>.dataMap[id].WContent2 +
            "</color><color=#ff4e00>" + ConfigDataT<CollectData>.dataMap[id].RContent2 +
            "</color><color=#602819>" + ConfigDataT<CollectData>.dataMap[id].WContent3 +
            "</color><color=#ff4e00>" + ConfigDataT<CollectData>.dataMap[id].RContent3 + "</color>");
        // An entry whose knowledgeList value is 0 is shown locked; any other value unlocks it.
        if (pd.knowledgeList[id - 1] == 0)
        {
            LockImg.Show();
        }
        else
        {
            LockImg.Hide();
        }
        Id.SetText(ListId.ToString());
        Tick.Hide();
        // The cell starts collapsed to zero width and height, so it stays invisible until
        // something scales it back up.
        Common.transform.localScale = new Vector3(0, 0, 1);
        if (pd.CollectKnowNews[id-1])
        {
            Tag.Show();
            mBtnLq.Show();
        }
        else
        {
            Tag.Hide();
            mBtnLq.Hide();
        }
    }
        
    private void ButtonClick(GameObject go)
    {
        if (go == mBtnLq.gameObject)
        {
            GetProp();            
            Tick.Show();
            Tag.Hide();
            mBtnLq.Hide();
            // Clearing the flag keeps a later initCollect for this id from showing the claim
            // button again.
            pd.CollectKnowNews[Collectid-1] = false;
        }
    }

    private void GetProp()
    {
        // Picks a reward row id from 1 up to the number of CollectPropData rows, so those rows are
        // looked up as if keyed from 1 upward. Every item and count in the chosen row is added to
        // the player, and the same dictionary is shown in the reward popup.
        int propId = RandomHelper.GetRandom(1, ConfigDataT<CollectPropData>.dataMap.Keys.Count);
        Dictionary<int, int> tempDict = ConfigDataT<CollectPropData>.dataMap[propId].getItem;
        foreach (KeyValuePair<int, int> kv in tempDict)
        {
            pd.AddAll(kv.Key, kv.Value);
        }
        ShowRCGetPanel mShow = new ShowRCGetPanel();
        mShow.Init(tempDict, string.Empty, "Title", null, null);

    }
    protected override void OnHide()
    {
        Hide();
    }
}
