/// <summary>
/// Holds format strings for sprite and material paths. Each has one {0} placeholder that is filled
/// with string.Format, and all but the material path sit under "Image/RCat/".
/// </summary>
public class ImagePathDef {
    /// <summary>
    /// Shared prefix that turns each panel folder into a resource path.
    /// </summary>
    private const string mParentPath = "Image/RCat/";
    /// <summary>
    /// Prefix for material paths, which are not placed under the image folder.
    /// </summary>
    private const string mMaterials = "Materials/";
    public const string LOADINGPATH = mParentPath + "LoadingPanel/{0}"; //loding界面部分图片
    public const string COMMONPATH = mParentPath + "RCCommon/{0}"; //公共图片 
    public const string COLLECTPATH = mParentPath + "RCCollectPanel/{0}"; //收集界面图片
    public const string RCCHALLENGEPATH = mParentPath + "RCChallengePanel/{0}"; //挑战面板部分图片
    public const string GETPAENLPATH = mParentPath + "RCGetPanel/{0}"; //货币面板
    public const string MAPPAENLPATH = mParentPath + "RCMapPanel/{0}"; //地图面板
    public const string RCCHANGEROLEPANEL = mParentPath + "RCChangeRolePanel/{0}"; //切换角色面板
    public const string ACHIPANELPATH =
        mParentPath + "RCAchievelPanel/{0}";
    public const string GAMEPANELPATH = mParentPath + "RCGamePanel/{0}"; //游戏功能面板
    public const string GIFTPANELPATH = mParentPath + "RCGiftPanel/{0}";
    public const string MAINPANELPATH = mParentPath + "RCMainPanel/{0}"; // 主面板部分
    public const string SHOPPANELPATH = mParentPath + "RCShopPanel/{0}"; //商店面板
    public const string SIGNPANELPATH = mParentPath + "RCSignPanel/{0}";
    public const string ROLEPANELPATH =
        mParentPath + "RCUIRoleInfo/{0}";
    public const string LEVELPANELPATH =
         mParentPath + "RCLevelPanel/{0}"; //关卡选择面板
    public const string MINISHOPPANELPATH = mParentPath + "RCMiniShopPanel/{0}";//小商店面板
    /// <summary>
    /// string.Format(TOOLPANELPATH, "hz_6") gives "Image/RCat/RCToolPanel/hz_6", the same path
    /// ClothItem builds by hand.
    /// </summary>
    public const string TOOLPANELPATH = mParentPath + "RCToolPanel/{0}";//衣柜面板
    /// <summary>
    /// The wq_ prefix is fixed here, so callers pass only the part after it.
    /// </summary>
    public const string TOOLPANELWQPATH = mParentPath + "RCToolPanel/wq_{0}"; //武器表图片
    public const string RCVICPANELWQPATH = mParentPath + "RCVictoryPanel/{0}";//胜利面板图片
    public const string RCRANKPANELWQPATH = mParentPath + "RCRankPanel/{0}"; //排行榜图片
    public const string RCEggPanelPATH = mParentPath + "RCEggPanel/{0}"; //砸蛋面板图片
    /// <summary>
    /// RCCLOTHPATH adds the hz_ prefix, while RCCLOTHPATHN takes the whole file name. Formatting
    /// "3" with RCCLOTHPATH gives the owned-cloth background path that ClothItem uses.
    /// </summary>
    public const string RCCLOTHPATH = mParentPath + "RCClothPanel/hz_{0}";//衣柜图片
    public const string RCCOSTTIPANEL = mParentPath + "RCCostTipPanel/{0}";//消费界面
    public const string RCCLOTHPATHN = mParentPath + "RCClothPanel/{0}";//衣柜图片1
    /// <summary>
    /// Resolves to "Materials/hz_{0}", outside Image/RCat.
    /// </summary>
    public const string RCCLOTMaterialsHPATH = mMaterials + "hz_{0}";//衣柜图片Materials
    public const string RCPETPanelPATH = mParentPath + "RCPetPanel/{0}";//宠物界面
    public const string SLGPANELPATH = mParentPath + "RCSLGPanel/{0}"; //SLGPanel
    public const string UPGRADEPANELPATH =mParentPath + "RCUpgradePanel/{0}";//角色升级界面
    public const string UPROLEPANELPATH = mParentPath + "RCUpRolePanel/{0}"; //角色进阶界面
    public const string MODEPANELPATH = mParentPath + "RCModePanel/{0}"; //模式选择面板
    public const string UITRIALPATH = mParentPath + "RCTRIAL/{0}"; //试炼面板
    public const string HOMEPANELPATH = mParentPath + "RCHomePanel/{0}";//家园面板

}
