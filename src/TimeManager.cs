/*
 * Owns Time.timeScale for pausing, resuming and a gradual return to normal speed, and keeps each
 * frame's delta times in static fields for other code. Update must run every frame, because it
 * both refreshes those fields and drives the speed-up.
 */
using UnityEngine;

/// <summary>
/// 游戏时间: 暂停/恢复游戏 (Time.timeScale), 继续游戏时由慢到正常的过渡;
/// deltaTime/unscaledDeltaTime 每帧由 GameInterface 更新
/// </summary>
public class TimeManager : SingletonNoMono<TimeManager>
{
    //过渡开始时的速度, 以及每秒(真实时间)恢复多少
    private const float SLOW_BEGIN_SCALE = 0.1f;
    private const float SLOW_CROSS_SPEED = 1.0f;

    public static float deltaTime = 0;
    public static float unscaledDeltaTime = 0;

    private bool mIsSlowCross = false;
    private bool mIsPause = false;

    public void Update()
    {
        deltaTime = Time.deltaTime;
        unscaledDeltaTime = Time.unscaledDeltaTime;

        if (mIsSlowCross)
        {
            // Steps by real time, because scaled time is slowed by the very scale being raised.
            // Starting from 0.1 at 1 per second, the scale reaches 1 after about 0.9 s and the
            // crossing ends.
            float scale = Time.timeScale + unscaledDeltaTime * SLOW_CROSS_SPEED;
            if (scale >= 1f)
            {
                scale = 1f;
                mIsSlowCross = false;
            }
            Time.timeScale = scale;
        }
    }

    public void GamePause()
    {
        mIsPause = true;
        // Pausing cancels any crossing; otherwise the next Update would raise the scale off 0.
        mIsSlowCross = false;
        Time.timeScale = 0;
    }

    public void GameResume()
    {
        mIsPause = false;
        mIsSlowCross = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// 弹框关闭时恢复: 只在游戏被 GamePause 暂停着时恢复, 正在进行的慢速过渡不受影响
    /// </summary>
    public void GameResumeSpecial()
    {
        if (mIsPause)
        {
            GameResume();
        }
    }

    /// <summary>
    /// 由慢速渐渐恢复到正常速度 (继续游戏, 复活)
    /// </summary>
    public void SlowCrossNormal()
    {
        // Clears the pause flag so that GameResumeSpecial cannot jump the scale straight to 1 in
        // the middle of the crossing.
        mIsPause = false;
        Time.timeScale = SLOW_BEGIN_SCALE;
        mIsSlowCross = true;
    }

    public void CancelSlowCrossNormal()
    {
        mIsPause = false;
        mIsSlowCross = false;
        Time.timeScale = 1;
    }
}
