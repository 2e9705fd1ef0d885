/*
 * Relays Animator state events to the SEHRunner that owns the model, so gameplay code learns when
 * a clip starts, ends or has run for a set time. OnStateEnter finds and caches the runner, and
 * OnStateExit and OnStateUpdate reuse that cached reference. Each behaviour instance is configured
 * with one animation type and a judge mask that picks which callbacks act.
 */
using UnityEngine;

public class SEHAniState : StateMachineBehaviour {
    public enum EAniStateType {
        None,
		//左右跑
		Left,
		Right,//结束
		LRCrash,//左右跑碰撞

		Down,//下蹲
		
		Shoot,//射击

		Bouns,//奖牌
		
		Victory,

		Headback,//受伤
		
		Start1,//起手
		StartEnd,//起手结束
		
		Run,//跑到头结束
        
        Drop2,
    }


    public enum EAniJudgeType {
        Enter,//进入状态机
        Dealy,//持续状态机
        Exit,//离开状态机
    }

    /// <summary>
    /// Read as a bit mask: 1 turns on enter handling, 2 interval handling in update, 4 exit
    /// handling; for example 5 acts on enter and exit but not while the state runs.
    /// </summary>
    [RewrieteInspector.EnumFlags("动画判断类型")]
	public EAniJudgeType pEAniJudgeType;

    [RewrieteInspector.Rename("动画类型")]
    public EAniStateType pEAniStateType;

    /// <summary>
    /// Seconds accumulated in the current state; reset to zero on each enter and whenever the
    /// interval fires.
    /// </summary>
    private float mTimer = 0;
    /// <summary>
    /// Once set, update stops counting until the next enter, which limits a non-looping interval to
    /// firing once per entry.
    /// </summary>
    private bool mIsInterval = false;
    [RewrieteInspector.Rename("响应间隔（Dealy时有效）")]
    public float pInterval = 0;
    [RewrieteInspector.Rename("是否使用响应间隔Loop")]	
	public bool pIsLoop = false;

    private SEHRunner mSEH = null;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        this.mTimer = 0;
        this.mIsInterval = false;
        // The runner is looked up two transforms above the Animator's object; if it has no
        // SEHRunner, mSEH stays null and every handler returns early.
        this.mSEH = animator.transform.parent.parent.GetComponent<SEHRunner>();
        int ani = (int)pEAniJudgeType;
        if ((ani & 1) == 1) {//接受进入
            if (this.mSEH == null) {
                return;
            }
            switch (pEAniStateType) {
                case EAniStateType.StartEnd:
                    this.mSEH.pModelObj.localRotation = Quaternion.identity;
                    this.mSEH.PlayCrossFadeRun();//混和播放跑到状态
                break;
            }
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        base.OnStateExit(animator, stateInfo, layerIndex);
        int ani = (int)pEAniJudgeType;
        if ((ani & 4) == 4) {//接受离开
            // Uses the runner cached by the last OnStateEnter, so exit handling depends on enter
            // having run for this state.
            if (this.mSEH == null) {
                return;
            }
            switch (pEAniStateType) {
                case EAniStateType.Left:
                case EAniStateType.Right:
                    this.mSEH.NotifyLRAniDone();
                break;
                case EAniStateType.LRCrash:
                    this.mSEH.NotifyLRCrashAniDone();
                break;
                case EAniStateType.Down:
                    this.mSEH.NotifyDownAniDone();
                break;
                case EAniStateType.Shoot:
                    this.mSEH.NotifyShootAniDone();
                break;
                case EAniStateType.Bouns:
                    this.mSEH.NotifyBounsAniDone();
                break;
                case EAniStateType.Headback:
                    this.mSEH.NotifyHeadBackAniDone();
                    // Called once for each value of the first argument, both times with false as
                    // the second.
                    this.mSEH.ActiveRunEft(true, false);
					this.mSEH.ActiveRunEft(false, false);
                break;
                case EAniStateType.Run:
					this.mSEH.ActiveRunEft(true, false);
					this.mSEH.ActiveRunEft(false, false);
                break;
                case EAniStateType.Drop2:
                    this.mSEH.NotifyRollAniDone();
                break;
            }
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
        if (this.mIsInterval==false) {
            this.mTimer += Time.deltaTime;
            // With pInterval 0.5 this fires once the summed frame times reach 0.5 s; with 0 it
            // fires on the first update. The timer reset and the latch happen before the mask
            // test, so they apply even when bit 2 is off.
            if (this.mTimer >= this.pInterval) {
                this.mTimer = 0;
                if (this.pIsLoop == false) {
                    this.mIsInterval = true;//间隔状态
                }
                int ani = (int)pEAniJudgeType;
                if ((ani & 2) == 2) {//间隔触发
                    if (this.mSEH == null) {
                        return;
                    }
                    switch (pEAniStateType) {
                        case EAniStateType.Start1:
                            this.mSEH.pModelObj.localEulerAngles = new Vector3(0, 90, 0);
                        break;
                    }
                }
            }
        }
    }
}
