/// <summary>
/// Shows two prop counts: 20004 in the Coin text and 20005 in the Diamond text. The counts are read
/// when shown. While shown, the element is registered with RCUILogic, whose UpdatePlayerInfo
/// callbacks rewrite both texts from the given player data. Callbacks that arrive before OnCreate
/// has found both texts are ignored.
/// </summary>
public class UICoinDiamond : UIElement, IUpdateInfo
{
    private UIText mTxtCoin;
    private UIText mTxtDiamond;

    private RCPlayerData pd;

    protected override void OnCreate()
    {
        mTxtCoin = GetElement<UIText>("Coin/Text");
        mTxtDiamond = GetElement<UIText>("Diamond/Text");
    }

    protected override void OnShow()
    {
        base.OnShow();

        SingletonNoMono<RCUILogic>.Instance.RegisterNotify(this);

        pd = RCPlayerData.Instance;
        mTxtCoin.SetText(pd.GetPropNum(20004).ToString());
        mTxtDiamond.SetText(pd.GetPropNum(20005).ToString());
    }

    protected override void OnHide()
    {
        base.OnHide();

        SingletonNoMono<RCUILogic>.Instance.UnregisterNotify(this);
    }

    public void UpdatePlayerInfo(RCPlayerData pd)
    {
        if (mTxtCoin == null)
        {
            return;
        }
        if (mTxtDiamond == null)
        {
            return;
        }

        mTxtCoin.SetText(pd.GetPropNum(20004).ToString());
        mTxtDiamond.SetText(pd.GetPropNum(20005).ToString());
    }
}
