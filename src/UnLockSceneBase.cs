/// <summary>
/// 解锁场景的进度, 与 RCUnlockSceneData.target 比较
/// </summary>
public class UnLockSceneBase
{
    public int pCurCount;
}
