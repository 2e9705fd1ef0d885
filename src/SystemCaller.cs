/*
 * Wraps the phone SDK in a non-MonoBehaviour singleton. Switch and text getters ask the SDK by key
 * on every call and cache nothing, so two calls can return different values. Ads are shown with
 * OnADFinish as the SDK callback. Analytics helpers map onto Sdk.LogEvent with a fixed name and
 * key. exitData copies ActivityOnlineCtl's countdowns into RCPlayerData before handing exit
 * handling to the SDK.
 */
using UnityEngine;
using PhoneSdk;

/// <summary>
/// 与手机 SDK 的桥: 广告, 统计事件, 发行方的在线开关和界面. *_Function/*_Control 是开关值
/// </summary>
public class SystemCaller : SingletonNoMono<SystemCaller>
{
    #region 开关
    /// <summary>
    /// Each getter passes a key equal to its own method name to Sdk.GetSwitch and returns the raw
    /// int; this class gives the values no meaning.
    /// </summary>
    public int V_AD_Function() { return Sdk.GetSwitch("V_AD_Function"); }
    public int BoardA_Function() { return Sdk.GetSwitch("BoardA_Function"); }
    public int BoardB_Function() { return Sdk.GetSwitch("BoardB_Function"); }
    public int BoardD_Function() { return Sdk.GetSwitch("BoardD_Function"); }
    public int Buy_Function() { return Sdk.GetSwitch("Buy_Function"); }
    public int DropA_Function() { return Sdk.GetSwitch("DropA_Function"); }
    public int DropC_Function() { return Sdk.GetSwitch("DropC_Function"); }
    public int DropD_Function() { return Sdk.GetSwitch("DropD_Function"); }
    public int EAni_Function() { return Sdk.GetSwitch("EAni_Function"); }
    public int GameAct_Function() { return Sdk.GetSwitch("GameAct_Function"); }
    public int MoreGame_Function() { return Sdk.GetSwitch("MoreGame_Function"); }
    public int OfficialAccount_Control() { return Sdk.GetSwitch("OfficialAccount_Control"); }
    public int TouShu_Ctl() { return Sdk.GetSwitch("TouShu_Ctl"); }
    public int PackageType() { return Sdk.GetSwitch("PackageType"); }
    public int PaymentForCancel() { return Sdk.GetSwitch("PaymentForCancel"); }
    public int PublishMentGame() { return Sdk.GetSwitch("PublishMentGame"); }
    public int ScreenControl() { return Sdk.GetSwitch("ScreenControl"); }
    public int ShowTip_Function() { return Sdk.GetSwitch("ShowTip_Function"); }
    public int ShowTipHD_Function() { return Sdk.GetSwitch("ShowTipHD_Function"); }
    public int VersionType_Function() { return Sdk.GetSwitch("VersionType_Function"); }
    public int advertisement() { return Sdk.GetSwitch("advertisement"); }
    /// <summary>
    /// This is the only switch read as a float, through Sdk.GetFloat, under a key equal to its
    /// name.
    /// </summary>
    public float PackageDelayTime() { return Sdk.GetFloat("PackageDelayTime"); }
    #endregion

    #region 文字
    public string AboutInfo() { return Sdk.GetString("AboutInfo"); }
    public string TouShuPhoneNumber() { return Sdk.GetString("TouShuPhoneNumber"); }
    public string TouShuQQNumber() { return Sdk.GetString("TouShuQQNumber"); }
    #endregion

    #region 广告
    public void DisplayADNotify(string id)
    {
        // OnADFinish is passed as the completion callback, so every ad shown through this method
        // reports back to it with the same id.
        Sdk.ShowAd(id, OnADFinish);
    }

    /// <summary>
    /// SDK 回报广告看完
    /// </summary>
    private void OnADFinish(string id)
    {
        Debug.Log("AD finish " + id);
        // 6: 结算前的广告, 看完打开已设好类型的结算界面
        if (id == "6")
        {
            RCVictoryPanel panel = GameStateManager.Instance.pCurrentGS.GetUIPage<RCVictoryPanel>();
            // If the current game state yields no RCVictoryPanel, the finish is only logged.
            if (panel != null)
            {
                panel.Show();
            }
        }
    }

    public void HideADNotify(string id)
    {
        Sdk.HideAd(id);
    }

    public void DisplayBannerNotify(string id)
    {
        Sdk.ShowBanner(id);
    }
    #endregion

    #region 统计
    /// <summary>
    /// This is the generic event call. The level helpers below are the same call with a fixed name
    /// and key: for example, StartLevel("3") logs ("level", "start", "3").
    /// </summary>
    public void OnEvent(string name, string key, string value)
    {
        Sdk.LogEvent(name, key, value);
    }

    public void StartLevel(string level)
    {
        Sdk.LogEvent("level", "start", level);
    }

    public void FinishLevel(string level)
    {
        Sdk.LogEvent("level", "finish", level);
    }

    public void FailLevel(string level)
    {
        Sdk.LogEvent("level", "fail", level);
    }

    public void PackageBuy_Click()
    {
        Sdk.LogEvent("package", "buy", "0");
    }

    /// <summary>
    /// 每帧调用 (ActivityOnlineCtl.Update 的最后): 把正在走的倒计时记进存档的记录字段, 下次启动
    /// ActivityOnlineCtl 从这里接着走; 再交给 SDK 处理退出 (返回键时发行方的退出框)
    /// </summary>
    public void exitData()
    {
        ActivityOnlineCtl ctl = MonoSingleton<ActivityOnlineCtl>.Instance;
        RCPlayerData pd = RCPlayerData.Instance;
        // Seven countdowns are copied field by field; a countdown not listed here is not written
        // into RCPlayerData by this method.
        pd.pEggRecordTimer = ctl.pEggTime;
        pd.pFreeEggRecordTimer = ctl.pFreeEggTime;
        pd.pChallengeRecordTimer = ctl.pChallengeTime;
        pd.pChallengeRecordTimer1 = ctl.pChallengeTime1;
        pd.pChallengeRecordTimer2 = ctl.pChallengeTime2;
        pd.pChallengeRecordTimer3 = ctl.pChallengeTime3;
        pd.pChallengeRecordTimer4 = ctl.pChallengeTime4;
        // This runs after the copies, so the record fields already hold this frame's values when
        // the SDK takes over exit handling.
        Sdk.ExitData();
    }
    #endregion

    #region 发行方界面
    /// <summary>
    /// Each method opens an SDK-side screen by name through Sdk.Call with an empty argument; these
    /// methods return nothing and register no callback.
    /// </summary>
    public void ShowAndroidTip() { Sdk.Call("ShowAndroidTip", string.Empty); }
    public void GameActStart_Function() { Sdk.Call("GameActStart", string.Empty); }
    public void MoreGameStart_Function() { Sdk.Call("MoreGameStart", string.Empty); }
    public void TouShuPhoneUI_Show() { Sdk.Call("TouShuPhoneUI_Show", string.Empty); }
    public void TouShuQQUI_Show() { Sdk.Call("TouShuQQUI_Show", string.Empty); }
    #endregion
}
