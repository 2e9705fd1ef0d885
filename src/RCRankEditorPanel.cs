/*
 * Dialog for changing the player's avatar and name. Each show builds five HeadItem slots from a
 * hidden template, strips spaces from the name field and routes slot clicks to OnHeadClick, which
 * records the chosen head and repaints every slot. Both buttons go through BtnClick, which checks
 * the name's character count and the sensitive-word test, then stores the name through NameSpace
 * before hiding. The chosen head index, head sprite name and stored name all live on the
 * RCPlayerData singleton, which RCRankPanel reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class RCRankEditorPanel : UIBoxBase
{
    private const string PATH = "Image/RCat/RCRankPanel/{0}";

    private UIButton mBtnSure;
    private UIButton mBtnClose;
    private string str;
    private UIText Placeholder;

    /// <summary>
    /// Template row under the scroll content; it stays hidden so only the clones made by
    /// initRoleHead appear.
    /// </summary>
    private GameObject HeadItem;
    private InputField mInputName;
    private List<string> NameList = new List<string>();

    RCPlayerData pd = RCPlayerData.Instance;

    List<HeadItem> head = new List<HeadItem>();
    protected override void OnCreate()
    {
        base.OnCreate();

        mBtnSure = GetElement<UIButton>("Case/BtnSure");
        mBtnSure.OnBindEventClick(this.BtnClick);

        mBtnClose = GetElement<UIButton>("Case/BtnClose");
        mBtnClose.OnBindEventClick(this.BtnClick);

        HeadItem = transform.FindChild("Context/ScrollView/Viewport/Content/Item").gameObject;
        HeadItem.gameObject.SetActive(false);

        mInputName = transform.FindChild("InputName").GetComponent<InputField>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The slots must exist before any head click arrives, because OnHeadClick indexes the list
        // directly.
        initRoleHead();
        // Removes every space from the field, so text saved with NameSpace's added spaces shows
        // compact again; for example, "a b c " becomes "abc".
        ReductNameSpace();
        NameList.Add(mInputName.text);
    }
    protected override void OnHide()
    {
        base.OnHide();
    }


    private void initRoleHead()
    {
        // Only the list is reset here; the loop then adds five new items from the template, so
        // head[0]..head[4] refer to this call's items in slot order.
        head.Clear();
        for (int i = 0; i < 5; i++)
        {
            HeadItem item = null;

            item = AddElement<HeadItem>(this.HeadItem,string.Format("Item{0}",i));
            item.initHead(i);

            // All slots share one handler and are told apart by the index each one passes.
            item.OnHeadClick = this.OnHeadClick;

            item.Show();

            head.Add(item);
        }

    }

    /// <summary>
    /// Saves the pick twice: the index goes in headNum, and the sprite name "head{k+1}" goes in
    /// roleHeadNum, which RCRankPanel loads by name. It then sets all five slots directly, giving
    /// the same pictures initHead would give with the new headNum. Ids outside 0–4 change headNum
    /// but nothing else.
    /// </summary>
    private void OnHeadClick(int headId)
    {
        pd.headNum = headId;
        if (headId == 0)
        {
            pd.roleHeadNum = "head1";
            head[0].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "head1")));
            head[1].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_5a")));
            head[2].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_6a")));
            head[3].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_7a")));
            head[4].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_8a")));
        }
        else if (headId == 1)
        {
            pd.roleHeadNum = "head2";
            head[0].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_4a")));
            head[1].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "head2")));
            head[2].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_6a")));
            head[3].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_7a")));
            head[4].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_8a")));
        }
        else if (headId == 2)
        {
            pd.roleHeadNum = "head3";
            head[2].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "head3")));
            head[1].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_5a")));
            head[0].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_4a")));
            head[3].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_7a")));
            head[4].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_8a")));
        }
        else if (headId == 3)
        {
            pd.roleHeadNum = "head4";
            head[3].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "head4")));
            head[1].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_5a")));
            head[2].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_6a")));
            head[0].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_4a")));
            head[4].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_8a")));
        }
        else if (headId == 4)
        {
            pd.roleHeadNum = "head5";
            head[4].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "head5")));
            head[1].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_5a")));
            head[2].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_6a")));
            head[3].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_7a")));
            head[0].headIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_4a")));
        }
    }

    /// <summary>
    /// Both buttons require stringformat to give 1 to 6. Confirm checks length first, then
    /// sensitive words, and shows a tip for every outcome. Close saves a valid name without a
    /// success tip. If the sensitive-word test matches, Close does nothing and the panel stays
    /// open.
    /// </summary>
    private void BtnClick(GameObject go)
    {
        if (go == mBtnSure.gameObject)
        {
            // For example, a 6-character name passes, 7 or more goes to the too-long branch, and
            // an empty field falls to the last branch.
            if (stringformat(mInputName.text, 10) < 7 && stringformat(mInputName.text, 10) > 0)
            {
                if(SingletonNoMono<RCUILogic>.Instance.SensityWords(mInputName.text))
                {
                    UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "包含敏感词汇，请重新输入");
                    return;
                }
                NameSpace();
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "修改成功！");
                Hide();
            }
            else if (stringformat(mInputName.text, 10) >= 7)
            {
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "昵称填写过长");
                return;
            }
            else
            {
                // This tip uses the Cancle type, unlike the Confirm tips elsewhere.
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Cancle, "昵称填写不能为空");
            }
        }
        else if (go == mBtnClose.gameObject)
        {

            if (SingletonNoMono<RCUILogic>.Instance.SensityWords(mInputName.text) == false)
            {
                if (stringformat(mInputName.text, 10) <= 0)
                {
                    UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "昵称填写不能为空");
                    return;
                }
                else if (stringformat(mInputName.text, 10) >= 7)
                {
                    UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "昵称填写过长");
                    return;
                }
                else
                {
                    NameSpace();
                    Hide();
                }
            }
        }
    }

    /// <summary>
    /// 计算字符串长度
    /// </summary>
    /// <param name="str">指定的字符串</param>
    /// <param name="n">未使用</param>
    /// <returns>字符个数</returns>
    public int stringformat(string str, int n)
    {
        // Counts UTF-16 chars one at a time, which gives the same value as str.Length; a character
        // outside the Basic Multilingual Plane counts as two.
        int strlen = 0;
        char[] c = str.ToCharArray();
        for (int i = 0; i < c.Length; i++)
        {
            strlen++;
        }
        return strlen;
    }

    /// <summary>
    /// Builds the stored name by following each non-space character with one space; existing spaces
    /// are copied once. For example, "ab c" becomes "a b  c ", so a 6-character name is stored as
    /// 12 characters with a trailing space.
    /// </summary>
    private void NameSpace()
    {


        string targetStr = mInputName.text;
        char[] chars = targetStr.ToCharArray();




        StringBuilder sb = new StringBuilder();
        foreach (char ch in chars)
        {

            if (ch != ' ')
            {
                sb.Append(ch);
                sb.Append(" ");
            }
            else
            {
                sb.Append(ch);
            }


        }
        targetStr = sb.ToString();
        Debug.Log(targetStr);
        // Written straight to the shared player data; RCRankPanel.Update shows it on its next
        // frame.
        pd.roleName = targetStr;
    }


    /// <summary>
    /// 将名字里的空格去掉
    /// </summary>
    private void ReductNameSpace()
    {
        string targetStr = mInputName.text;
        char[] chars = targetStr.ToCharArray();

        StringBuilder sb = new StringBuilder();

        foreach (char ch in chars)
        {

            if (ch != ' ')
            {
                sb.Append(ch);
            }


        }
        targetStr = sb.ToString();
        Debug.Log(targetStr);
        // Writing the field back means the length checks in BtnClick count the name without
        // spaces.
        mInputName.text = targetStr;
    }
    void Update()
    {
        Debug.Log("玩家名字：" + pd.roleName);
    }
}
