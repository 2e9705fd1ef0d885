/*
 * Shows one tool as a clickable cell with its id as text and a prop sprite looked up in the
 * RCToolData config. A click passes the id to the OnToolClick handler and switches the background
 * to the selected sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class RCToolitem : UIElement{

    private const string PATH = "Image/RCat/RCToolPanel/{0}";
    UIText Num;
    public UIImage ToolBg;
    UIImage Prop;
    public UIImage BG;
    UIButton BtnTool;

    /// <summary>
    /// pToolId returns this public field, which initTool does not set; the id passed to initTool is
    /// exposed by pId.
    /// </summary>
    public int Toolid;
    public delegate void ToolItemDelegate(int id);
    public ToolItemDelegate OnToolClick;

    private int mId;
    RCPlayerData pd;

    public int pToolId{
        get{
            return Toolid;
        }
    }

    public int pId{
        get{
            return mId;
        }
    }
    int mCurRoleId;


    protected override void OnCreate(){
        ToolBg = GetElement<UIImage>("ToolBG");
        BG = GetElement<UIImage>("ToolBG/BG");
        Prop = GetElement<UIImage>("ToolBG/Prop");
        BtnTool = GetElement<UIButton>("Btn");
        BtnTool.OnBindEventClick(ButtonClick);
        Num = GetElement<UIText>("Text");
    }

    /// <summary>
    /// Must run before any click, since ButtonClick reports mId. The id must be a key of the
    /// RCToolData config, which supplies the prop sprite name.
    /// </summary>
    public void initTool(int id, int curRoleId)
    {
        pd = RCPlayerData.Instance;
        mId = id;

        Num.SetText(mId.ToString());
        mCurRoleId = curRoleId;
        RefreshUI();
        Prop.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<RCToolData>.dataMap[mId].pPropImg)));
    }

    public void RefreshUI(){

    }

    void SelectCurItem(){
        ToolBg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "xzyzb")));
    }

    void ButtonClick(GameObject go) {
        // With no handler attached, a click does nothing and the selected background is not
        // applied.
        if (OnToolClick != null){
            OnToolClick(mId);
            SelectCurItem();
        }
    }
}
