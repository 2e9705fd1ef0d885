/*
 * Moves a chaser forward at a speed that depends on how far ahead of a given position it is along
 * z. Each Run update moves it, sorts the z gap into distance bands, and changes curSpeed only when
 * the band changes. ChangeSpeedPoint adds a temporary speed modifier, and UpdateTime expires it
 * using real frame time. Init resets speed, the modifier and the band tracking, and should run
 * before use.
 */
using UnityEngine;
/// <summary>
/// AI行为
/// </summary>
public class AniAi : AniBase
{

    //距离判定

    private const float GiveUpJudgmentDistance = 10f;
    /// <summary>
    /// The z-gap thresholds are checked from largest to smallest, so each band covers the gap above
    /// its own threshold up to the next larger one.
    /// </summary>
    private const float MinJudgmentDistance = 14f;
    private const float RunJudgmentDistance = 16f;
    private const float MaxJudgmentDistance = 55f;
    private const float DisappearJudgmentDistance = 300f;



    //放弃速度
    private const float GiveUpSpeed = 2f;
    //近距离速度
    private const float MinSpeed = 4f;
    //喷射速度
    private const float AccSpeed = 100f;


    private int curAccTimes;
    /// <summary>
    /// Caps how many times entering the near band gives the AccSpeed burst; curAccTimes is reset
    /// only in Init.
    /// </summary>
    private int AccMaxTimes = 10;

    //基础速度

    public float Speed = 10f;

    private float curSpeed = 0;

    /// <summary>
    /// Temporary additive speed set by ChangeSpeedPoint and cleared when curChangeSpeedTime runs
    /// out.
    /// </summary>
    private float changeSpeed = 0;

    private float curChangeSpeedTime = 0;

    /// <summary>
    /// 获得降低速度状态
    /// </summary>
    private bool changeSpeedflag = false;

    /// <summary>
    /// mAiDisType is this update's band; curAiDisType is the last band acted on, so speed changes
    /// happen on band transitions.
    /// </summary>
    private AIDisType mAiDisType = AIDisType.None;
    private AIDisType curAiDisType = AIDisType.None;

     enum AIDisType
    {
        None,
        GiveUpDis,//放弃距离
        FlashDis,//喷射距离
        MinDis,//加速距离
        RunDis,//跑动距离
        MaxDis,//最大距离
        DisappearDis,//消失距离
    }

    public override void Init()
    {
        base.Init();
        curSpeed = Speed;
        changeSpeed = 0;
        curChangeSpeedTime = 0;
        changeSpeedflag = false;
        curAccTimes = 0;

        mAiDisType = AIDisType.None;
        curAiDisType = AIDisType.None;
    }
    /// <summary>
    /// 更新AI行为
    /// </summary>
    public override void UpdateBehaviour(Vector3 pos, int state)
    {
        //根据行为移动
        switch (mBehaviour)
        {
            //无
            case MonsterBehaviour.None:
                break;
            //站立状态
            case MonsterBehaviour.Stand:
                break;
            //跑动状态
            case MonsterBehaviour.Run:
                // While a modifier is active, the total is kept at least MinSpeed (4); otherwise
                // curSpeed plus changeSpeed is used directly, and changeSpeed is 0 then.
                targetOffV3 = targetQuaternion * Vector3.forward * (changeSpeedflag ? Mathf.Max(curSpeed + changeSpeed, MinSpeed) : curSpeed + changeSpeed);
                // The step is one hundredth of the speed vector, for example 0.1 units per update
                // at speed 10.
                transform.position += Vector3.Lerp(Vector3.zero, targetOffV3, FIXDEATTIME);
                AiDistance(pos);
                break;
            //死亡状态
            case MonsterBehaviour.Die:
                break;
            //技能状态
            default:
                break;
        }
        //时间处理
        UpdateTime();
    }

    void UpdateTime()
    {

        if (changeSpeedflag)
        {
            // Counts down with Time.deltaTime, unlike movement, which uses the fixed step.
            curChangeSpeedTime -= Time.deltaTime;

            if (curChangeSpeedTime < 0)
            {
                curChangeSpeedTime = 0;

                changeSpeed = 0;

                changeSpeedflag = false;
            }
        }
    }
    /// <summary>
    /// AI 逼近距离处理
    /// </summary>
    void AiDistance(Vector3 pos)
    {
        //消失距离判断
        if (transform.position.z - pos.z > DisappearJudgmentDistance)
        {
            mAiDisType = AIDisType.DisappearDis;
        }
        else //最大追踪距离判断
            if (transform.position.z - pos.z > MaxJudgmentDistance)
            {
                mAiDisType = AIDisType.MaxDis;
            }
            else //跑动距离判断
                if (transform.position.z - pos.z > RunJudgmentDistance)
                {
                    mAiDisType = AIDisType.RunDis;
                }
                else //近距离判断
                    if (transform.position.z - pos.z > MinJudgmentDistance)
                    {
                        mAiDisType = AIDisType.MinDis;
                    }
                    else //放弃距离判断
                        if (transform.position.z - pos.z > GiveUpJudgmentDistance)
                        {
                            mAiDisType = AIDisType.GiveUpDis;
                        }

        AiDistanceLogic();
    }
    /// <summary>
    /// AI距离逻辑行为处理
    /// </summary>
    void AiDistanceLogic()
    {

        switch (mAiDisType)
        {
            case AIDisType.DisappearDis:
                if (curAiDisType != AIDisType.DisappearDis)
                {
                    curAiDisType = AIDisType.DisappearDis;
                }
                break;
            case AIDisType.MaxDis:
                if (curAiDisType != AIDisType.MaxDis)
                {
                    curAiDisType = AIDisType.MaxDis;

                    // Reaching the max band again restores the base Speed.
                    curSpeed = Speed;
                }

                break;
            case AIDisType.RunDis:
                if (curAiDisType != AIDisType.RunDis)
                {
                    curAiDisType = AIDisType.RunDis;


                }
                break;
            case AIDisType.MinDis:
                if (curAiDisType != AIDisType.MinDis)
                {
                    curAiDisType = AIDisType.MinDis;

                    // The first 10 entries into the near band set speed 100; later entries slow to
                    // MinSpeed instead.
                    if (curAccTimes < AccMaxTimes)
                    {
                        curAccTimes++;
                        curSpeed = AccSpeed;
                    }
                    else
                    {
                        curSpeed = MinSpeed;
                    }

                }
                break;
            case AIDisType.GiveUpDis:
                if (curAiDisType != AIDisType.GiveUpDis)
                {
                    curAiDisType = AIDisType.GiveUpDis;
                }
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// 改变速度
    /// </summary>
    public void ChangeSpeedPoint(int speed, float time)
    {
        // Durations stack across calls, but changeSpeed is replaced rather than added.
        curChangeSpeedTime += time;
        changeSpeedflag = true;

        // The modifier is limited so the total is not below MinSpeed. For example, curSpeed 10
        // with speed -8 gives 2, so changeSpeed becomes -6 and the total is 4.
        if (curSpeed + speed < MinSpeed)
        {
            changeSpeed = MinSpeed - curSpeed;
        }
        else
        {
            changeSpeed = (float)speed;
        }

    }
}
