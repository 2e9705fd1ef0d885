//计时结束回调
public delegate void OnTimeFinishCallBack(ParamTable pt);

//计时间隔回调
public delegate void OnTimeIntervalCallBack(ParamTable pt);
