//游戏模式
public enum EGameMode
{
    /// <summary>
    /// UI at 0 is the default mode.
    /// </summary>
    UI = 0,
    NormalGame = 1,
    EndlessGame = 2,
}

//游戏状态
public enum EGameState
{
    /// <summary>
    /// None at 0 is the default, and the states run from 1 to 14.
    /// </summary>
    None = 0,
    GSMain = 1,
    GSLoading = 2,
    GSSelect = 3,
    GSGame = 4,
    GSG2B = 5,
    GSBattleSpace = 6,
    GSB2G = 7,
    GSEndless = 8,
    GSE2B = 9,
    GSB2E = 10,
    GSLottery = 11,
    GSG2L = 12,
    GSL2G = 13,
    GSTest = 14,
}

public enum EGameStateMessage
{
    None = 0,
    Bomb = 1,
}

//结算类型
public enum EVictoryType
{
    /// <summary>
    /// Endless is 0, so a default EVictoryType reads as Endless, not Fail.
    /// </summary>
    Endless = 0,
    Pass = 1,
    Fail = 2,
}
