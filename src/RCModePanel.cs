/*
 * Shows a short mode banner that then removes itself. On show, the Endless mode's effect object is
 * switched off and on again so that it restarts, and a six-second Timer begins, which Update
 * advances with TimeManager.deltaTime. When the timer ends, the panel hides and is deleted from
 * the UI manager. OnHide resets the mode to None, so SetModeType must be called before every show.
 */
using UnityEngine;

public class RCModePanel : UIBoxBase
{
    private const float mHideTime = 6;
    private Timer mTimerHide;
    private EModeType mEModeType;
    private Transform mTransEffect;

    protected override void OnCreate(){
        mTransEffect = transform.FindChild("Content/Effect");
    }

    void Update(){
        if (mTimerHide != null){
            mTimerHide.Update(TimeManager.deltaTime);
        }
    }

    public void SetModeType(EModeType type){
        mEModeType = type;
    }

    protected override void OnShow(){
        base.OnShow();
        switch (mEModeType){
            case EModeType.None:
                break;
            case EModeType.Endless:
                GameObject perfectObj = mTransEffect.FindChild("EUI_ModeP_01").gameObject;
                perfectObj.SetActive(false);
                perfectObj.SetActive(true);
                break;
        }
        mTimerHide = Timer.CreateTimer(mHideTime, FinishEvent, null);
        mTimerHide.SetIntervalCallback(1, IntervalEvent);
    }

    private void IntervalEvent(ParamTable pt){
    }

    private void FinishEvent(ParamTable pt){
        mTimerHide.Destroy();
        mTimerHide = null;
        this.Hide();
        UIManager.Instance.DeleteUI(this);
    }

    protected override void OnHide(){
        base.OnHide();
        mEModeType = EModeType.None;
    }
}
