/*
 * Shows the player's progress toward unlocking scenes 1 and 2 and plays the unlock sequence.
 * SetAction stores a close callback and picks the scene to unlock, and OnShow draws the progress
 * for the first scene still locked and starts the content tweens. When the first tween ends,
 * DisplayAni saves the unlock and starts the lock tween under a Timer that Update advances.
 * AniFinish then plays the light effect, LightFinish shows the new scene's picture, and RefreshUI
 * redraws the progress, grants the reward and opens the reward panel, whose callback repeats the
 * sequence if another scene is ready.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UGUI;
public class RCTaskPanel : UIBoxBase
{
    UIButton mBtnClose;
    UIImage mContent;
    UIImage mTitle;
    UIImage mAwardImg;
    UIImage mDisplaySceneImg;
    UIText mDetailText;
    GameObject mDetailObj;
    GameObject mDisPlayObj;
    /// <summary>
    /// The lock tween is disabled at creation and again in AniFinish, so it plays only during an
    /// unlock.
    /// </summary>
    UITweenPosition mUIPos;
    const string PATH = "Image/RCat/RCTaskPanel/{0}";
    GameObject mOriginObj;
    GameObject mLightEffectObj;
    int mTaskId;
    int mTaskCount;
    /// <summary>
    /// Also gates DisplayAni, so a panel shown without SetAction never unlocks anything.
    /// </summary>
    public Action<bool> mAction;
    /// <summary>
    /// 0 means nothing to unlock; 1 or 2 is the scene that OpenScene chose.
    /// </summary>
    int mOpenSceneID;
    List<string> LevelScene = new List<string>();
    Dictionary<string,RoadIDData> RoadIDScene = new Dictionary<string,RoadIDData>();
    /// <summary>
    /// Index 0 is the content tween whose end starts the unlock; index 1 is the tween of its text.
    /// </summary>
    List<Tween3DPosition> m3DPos;
    UITweenAlpha mAlpha;
    Tween3DScale m3DScale;
    RCPlayerData pd;

    protected override void OnCreate()
    {
        mBtnClose = this.GetElement<UIButton>("Content/BtnClose");
        mBtnClose.OnBindEventClick(this.OnButtonClick);
        mContent = this.GetElement<UIImage>("Content");
        mTitle = this.GetElement<UIImage>("Content/Title");
        mAwardImg = this.GetElement<UIImage>("Detail/Image");
        mDisplaySceneImg = this.GetElement<UIImage>("DisPlay/Scene");
        mDetailText = this.GetElement<UIText>("Detail/Task");
        mUIPos = base.transform.FindChild("Content/Lock").GetComponent<UITweenPosition>();
        mUIPos.enabled = false;
        mDisPlayObj = base.transform.FindChild("DisPlay").gameObject;
        mOriginObj = base.transform.FindChild("Detail/AwardContent/Award").gameObject;
        mOriginObj.SetActive(false);
        mDetailObj = base.transform.FindChild("Detail").gameObject;
        m3DPos = new List<Tween3DPosition>();
        m3DPos.Add(mContent.GetComponent<Tween3DPosition>());
        m3DPos.Add(mContent.transform.FindChild("Text").GetComponent<Tween3DPosition>());
        mAlpha = mContent.transform.FindChild("Text").GetComponent<UITweenAlpha>();
        mLightEffectObj = base.transform.FindChild("EUI_00_04").gameObject;
        mLightEffectObj.SetActive(false);
        pd = RCPlayerData.Instance;
    }

    public void SetAction(Action<bool> action = null)
    {
        mAction = action;
        OpenScene();
    }
    //只能一次开一个新场景
    int OpenScene()
    {
        // Scene 1 wins when both can unlock. The method returns 0 when neither can, which
        // DisplayAni treats as nothing to do.
        mOpenSceneID = 0;
        if (pd.CanUnlockScene(1))
        {
            mOpenSceneID = 1;
        }
        else if (pd.CanUnlockScene(2))
        {
            mOpenSceneID = 2;
        }
        return mOpenSceneID;
    }

    protected override void OnShow()
    {
        base.OnShow();
        mDisPlayObj.SetActive(false);
        mLightEffectObj.SetActive(false);
        DisplaySceneUI();
        for (int i = 0, length = m3DPos.Count; i < length; ++i)
        {
            m3DPos[i].enabled = true;
            m3DPos[i].ResetToBeginning();
        }
        // Registered on every show, and FinishPos removes it again, so the handler fires once per
        // show instead of piling up.
        m3DPos[0].AddOnFinished(FinishPos);
        mAlpha.enabled = true;
        mAlpha.ResetToBeginning();

    }
    void FinishPos(UITweenerBase ui)
    {
        m3DPos[0].RemoveAllOnFinished();
        DisplayAni();
    }

    protected override void OnHide()
    {
        base.OnHide();
        // With the scene id cleared, a later show plays no unlock until SetAction runs OpenScene
        // again.
        mOpenSceneID = 0;
    }

    /// <summary>
    /// Takes the first scene still locked, 1 before 2, and fills its sprite and a count line from
    /// the RCUnlockSceneData target for that scene id and the current count; for example, target 10
    /// and count 4 shows 4/10. With both scenes unlocked, the detail and lock are hidden. Because
    /// DisplayAni saves the unlock first, the call from RefreshUI already moves on to the next
    /// scene.
    /// </summary>
    void DisplaySceneUI()
    {
        mDetailObj.SetActive(true);
        mUIPos.gameObject.SetActive(true);
        if (pd.GetUnlockScene(1) == false)
        {
            mContent.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "ysfw")));
            var one =pd.GetUnLockSceneBase(1);
            mDetailText.SetText(string.Format(
                "<color=yellow>累积进行{0}次游戏(</color><color=red>{1}/{0}</color><color=yellow>)</color>",
                ConfigDataT<RCUnlockSceneData>.dataMap[1].target, one.pCurCount));
            Common();
        }
        else if (pd.GetUnlockScene(2) == false)
        {
            mContent.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "qcxz")));
            var one = pd.GetUnLockSceneBase(2);
            mDetailText.SetText(string.Format(
                "<color=yellow>完成{0}个任务(</color><color=red>{1}/{0}</color><color=yellow>)</color>",
                ConfigDataT<RCUnlockSceneData>.dataMap[2].target, one.pCurCount));
            Common();
        }
        else 
        {
            mUIPos.gameObject.SetActive(false);
            mDetailObj.SetActive(false);
        }
    }
    void Common()
    {
        // Clears the previous dynamic award before cloning the template, so repeated refreshes
        // show one item. That item is 20005 with count 3, the same reward RefreshUI grants.
        RemoveDynamicElements(true, 1);
        List<UIImageTextDot> mList = new List<UIImageTextDot>();
        mList.Add(this.AddElement<UIImageTextDot>(mOriginObj, "Award" + 0));
        mList[0].Show();
        mList[0].refresh("Image/RCat/RCGetPanel/", 20005, "3", true, this);
    }
    void CommonPart()
    {
        CfgCollectorManager mCollect = CfgCollectorManager.Instance;
        RoadIDScene = mCollect.pRoadIDEditor;
        LevelScene = GetLevelListScene(mCollect.pLevelEditor["0"].Grammar);
        mTaskId = int.Parse(RoadIDScene[LevelScene[0]].Task);
        mTaskCount = int.Parse(RoadIDScene[LevelScene[0]].TaskCount);
        mDetailText.SetText(string.Format(
            ConfigDataT<RCTaskInfoData>.dataMap[mTaskId].content,mTaskCount));
        RemoveDynamicElements();
        if (mTaskId == 0)
        { 
            return;
        }
        int type = 0;
        foreach (var one in ConfigDataT<RCTaskInfoData>.dataMap[mTaskId].filtTaskType)
        {
            if (one.Key == 300)
            {
                type = one.Value;
            }
        }
        Dictionary<int, int> itemDic = new Dictionary<int, int>();
        string reward = ConfigDataT<RCTaskInfoData>.dataMap[mTaskId].getAward[type];
        itemDic.Add(int.Parse(reward.Split(':')[0]),int.Parse(reward.Split(':')[1]));
        List<UIImageTextDot> mList = new List<UIImageTextDot>();
        int j=0;
        foreach(var one in itemDic)
        {
            mList.Add(this.AddElement<UIImageTextDot>(mOriginObj, "Award" + j));
            mList[j].Show();
            mList[j].refresh("Image/RCat/RCGetPanel/", one.Key, one.Value.ToString(),true,this);            
            j++;
        } 
    }
    List<string> GetLevelListScene(string str)
    {
        return new List<string>(GameEditorData.GetGrammar(str));
    }
    void DisplayAni()
    {
        // The unlock runs only when SetAction was called and a scene can open; the unlock is saved
        // here, before any animation, and the tween plays for one second.
        if (mAction != null && mOpenSceneID != 0)
        {
            pd.SetUnlockScene(mOpenSceneID);
            mUIPos.enabled = true;
            mUnLockTimer = Timer.CreateTimer(1, AniFinish);
        }
    }

    Timer mUnLockTimer;
    void AniFinish(ParamTable pt)
    {
        // Destroying and nulling the timer stops Update from ticking it, so AniFinish runs once
        // per unlock.
        mUIPos.enabled = false;
        mUnLockTimer.Destroy();
        mUnLockTimer = null;
        mLightEffectObj.SetActive(true);
        Tween3DScale lightScale = mLightEffectObj.GetComponent<Tween3DScale>();
        lightScale.enabled = true;
        lightScale.ResetToBeginning();
        // Clearing earlier handlers keeps LightFinish registered only once when unlocks are
        // chained.
        lightScale.RemoveAllOnFinished();
        lightScale.AddOnFinished(LightFinish);
        UITweenAlpha ulpha = mLightEffectObj.GetComponent<UITweenAlpha>();
        ulpha.enabled = true;
        ulpha.ResetToBeginning();
    }

    void LightFinish(UITweenerBase ui)
    {
        mLightEffectObj.SetActive(false);
        // Scene 2 gets the qcxz picture and any other id gets ysfw, the same sprites
        // DisplaySceneUI uses for each scene.
        string sceneName = "ysfw";
        if(mOpenSceneID==2)
        {sceneName = "qcxz";}
        mDisplaySceneImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, sceneName)));

        StartCoroutine(RefreshUI());
    }
    /// <summary>
    /// Shows the new scene for 0.7 s, redraws the progress, waits another 0.7 s, then adds item
    /// 20005 x3 and saves before opening the reward panel. If both scenes are ready, scene 1
    /// unlocks first and scene 2 follows after its own reward, through OpenScene in the callback.
    /// </summary>
    IEnumerator RefreshUI()
    {
        mDisPlayObj.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        mDisPlayObj.SetActive(false);
        DisplaySceneUI();
        yield return new WaitForSeconds(0.7f);
        Dictionary<int, int> itemDic = new Dictionary<int, int>();
        itemDic.Add(20005, 3);
        foreach (var item in itemDic)
        {
            pd.AddAll(item.Key, item.Value);
        }
        pd.Save();
        ShowRCGetPanel _dl = new ShowRCGetPanel();
        _dl.Init(itemDic, string.Empty, "hdjl", null, (bool flag) =>
        {
            if (OpenScene() != 0)
            {
                DisplayAni();
            }
        }
           );
    }

    /// <summary>
    /// The unlock Timer advances only here by TimeManager.deltaTime, so it moves on only while this
    /// component updates.
    /// </summary>
    void Update()
    {
        if (mUnLockTimer != null)
        {
            mUnLockTimer.Update(TimeManager.deltaTime);
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == this.mBtnClose.gameObject)
        {
            this.Hide();
            // Called once and then cleared, so closing again does not repeat the callback.
            if (mAction != null)
            {
                mAction(true);
                mAction = null;
            }
        }
    }
}
