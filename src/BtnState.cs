public enum BtnState
{
    /// <summary>
    /// BtnGoFinish is zero, the default, which shows the go-to-finish state.
    /// </summary>
    BtnGoFinish,//去完成
    BtnCanGet,//可以领取
    BtnHadGet,//已经领取
    BtnGameIn,//去进入
    BtnGameCanGet,//游戏中可以领取
    BtnGameHadGet,//游戏中已经领取
}
