/// <summary>
/// 游戏状态机: 任何时候只有一个当前状态, 切换时先退出旧状态再进入新状态
/// </summary>
public class GameStateManager : SingletonNoMono<GameStateManager>
{
    private GameState mCurrentGS;

    public GameState pCurrentGS
    {
        get { return mCurrentGS; }
    }

    /// <summary>
    /// 切换到新状态; 切到同一种状态也会重新进入 (例如从游戏中退回主界面)
    /// </summary>
    public void ChangeGS<T>() where T : GameState, new()
    {
        if (mCurrentGS != null)
        {
            mCurrentGS.OnExit();
        }
        mCurrentGS = new T();
        mCurrentGS.OnEnter();
    }
}
