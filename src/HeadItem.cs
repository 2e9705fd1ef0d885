/*
 * One selectable avatar slot: it shows the head picture for its slot index and reports that index
 * when tapped. initHead stores the index and picks the sprite by comparing it with the shared
 * RCPlayerData.headNum. OnCreate binds the button to ButtonClick, which hands the stored index to
 * whatever handler was put in OnHeadClick.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// RCRankEditorPanel keeps these in a list and repaints every slot itself after a click, rather
/// than calling initHead again.
/// </summary>
public class HeadItem : UIElement
{
    private const string PATH = "Image/RCat/RCRankPanel/{0}";
    public UIButton headIcon;

    /// <summary>
    /// Slot index from initHead; it is still 0 if the button is clicked before initHead runs.
    /// </summary>
    private int pHeadId;

    /// <summary>
    /// Assigned by the owning panel; while it is null, clicks are ignored.
    /// </summary>
    public HeadDelegate OnHeadClick;

    public delegate void HeadDelegate(int id);

    RCPlayerData pd = RCPlayerData.Instance;

    protected override void OnCreate()
    {
        headIcon = GetElement<UIButton>("BtnSelect");
        headIcon.OnBindEventClick(ButtonClick);
    }
    protected override void OnShow()
    {
        Show();
    }

    protected override void OnHide()
    {
        Hide();
    }

    /// <summary>
    /// Selected slot k shows "head{k+1}" and the others show "phb_{k+4}a". For example, headId 2
    /// shows "head3" when pd.headNum is 2, and "phb_6a" otherwise. Ids outside 0–4 match no branch
    /// and keep the current sprite.
    /// </summary>
    public void initHead(int headId)
    {
        pHeadId = headId;        
        if (pHeadId == 0)
        {
            if (pHeadId == pd.headNum)
            {
                headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "head1")));
            }
            else
            {
                headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_4a")));
            }
        }
        else if (pHeadId == 1)
        {
            if (pHeadId == pd.headNum)
            {
                headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "head2")));
            }
            else
            {
                headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_5a")));
            }
        }
        else if (pHeadId == 2)
        {
            if (pHeadId == pd.headNum)
            {
                headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "head3")));
            }
            else
            {
                headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_6a")));
            }
        }
        else if (pHeadId == 3)
        {
            if (pHeadId == pd.headNum)
            {
                headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "head4")));
            }
            else
            {
                headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_7a")));
            }
        }
        else if (pHeadId == 4)
        {
            if (pHeadId == pd.headNum)
            {
                headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "head5")));
            }
            else
            {
                headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_8a")));
            }
        }
    }

    private void ButtonClick(GameObject go)
    {
        if (OnHeadClick != null)
        {
            OnHeadClick(pHeadId);
        }
    }

    private void Update()
    {
    }

}
