/// <summary>
/// 计时器: 不自己走时, 由使用者每帧 Update(dt) 推进; 创建后即开始计时,
/// 到时调用一次结束回调, 设了间隔回调时每隔 interval 秒调用一次
/// </summary>
public class Timer
{
    /// <summary>
    /// The run lasts mTime seconds and mCurTime is the time added so far; the run ends on the first
    /// Update where mCurTime reaches mTime.
    /// </summary>
    private float mTime;
    private float mCurTime;
    private bool mIsRunning;
    /// <summary>
    /// Once this is set, Update does nothing until Start clears it. Stop keeps the current
    /// progress, but Start always restarts from zero.
    /// </summary>
    private bool mIsFinish;
    private ParamTable mParam;
    private OnTimeFinishCallBack mFinishCallBack;
    private OnTimeIntervalCallBack mIntervalCallBack;
    private float mInterval;
    private float mCurInterval;

    public static Timer CreateTimer(float time, OnTimeFinishCallBack finishCallBack, ParamTable param = null)
    {
        Timer timer = new Timer();
        timer.mTime = time;
        timer.mFinishCallBack = finishCallBack;
        timer.mParam = param;
        timer.mIsRunning = true;
        return timer;
    }

    /// <summary>
    /// The interval is in whole seconds; zero or less turns interval calls off while keeping the
    /// callback.
    /// </summary>
    public void SetIntervalCallback(int interval, OnTimeIntervalCallBack intervalCallBack)
    {
        mInterval = interval;
        mCurInterval = 0;
        mIntervalCallBack = intervalCallBack;
    }

    /// <summary>
    /// 从头开始计时
    /// </summary>
    public void Start()
    {
        mCurTime = 0;
        mCurInterval = 0;
        mIsFinish = false;
        mIsRunning = true;
    }

    public void Stop()
    {
        mIsRunning = false;
    }

    public void Destroy()
    {
        mIsRunning = false;
        mFinishCallBack = null;
        mIntervalCallBack = null;
        mParam = null;
    }

    public void Update(float deltaTime)
    {
        if (!mIsRunning || mIsFinish)
        {
            return;
        }
        mCurTime += deltaTime;
        if (mIntervalCallBack != null && mInterval > 0)
        {
            mCurInterval += deltaTime;
            // Catches up on large steps: with an interval of 1 and a step of 2.5 s, it fires twice
            // and keeps 0.5 s. The null check ends the loop if a callback runs Destroy.
            while (mCurInterval >= mInterval && mIntervalCallBack != null)
            {
                mCurInterval -= mInterval;
                mIntervalCallBack(mParam);
            }
        }
        // Interval calls for this step have already run before the finish call.
        if (mCurTime >= mTime)
        {
            mIsFinish = true;
            if (mFinishCallBack != null)
            {
                mFinishCallBack(mParam);
            }
        }
    }
}
