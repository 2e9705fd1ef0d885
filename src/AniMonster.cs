/*
 * Animates a monster from its behaviour state. Init hides child 0's "SelfAnimation" node, and
 * StartAni shows it with its Animation component disabled. Each UpdateBehaviour call queues the
 * Stand, Run or Die clip when mBehaviour changes from curBehaviour, and Run also moves the object.
 */
using UnityEngine;

/// <summary>
/// 怪物自身动画
/// 
/// </summary>
public class AniMonster : AniBase
{

    private static string AniTfName = "SelfAnimation";

    private Transform AniTf;

    private Animation animationMonster;

    /// <summary>
    /// 待机动画片段
    /// </summary>
    private AnimationClip IdleClip;

    public float Speed = -50;


    public override void Init()
    {
        base.Init();
        AniTf = transform.GetChild(0).Find(AniTfName);
        AniTf.gameObject.SetActive(false);

        animationMonster = transform.GetChild(0).Find(AniTfName).GetChild(0).GetComponent<Animation>();
    }

    public override void StartAni()
    {
        base.StartAni();
        AniTf.gameObject.SetActive(true);


        // Only the Stand transition re-enables this component; Run and Die queue their clips
        // without enabling it.
        animationMonster.enabled = false;
    }

    /// <summary>
    /// dmon 动画更新行为
    /// </summary>
    public override void UpdateBehaviour()
    {

        switch (mBehaviour)
        {
            case MonsterBehaviour.None:
                break;
            //站立状态
            case MonsterBehaviour.Stand:
                if (curBehaviour != MonsterBehaviour.Stand)
                {
                    animationMonster.enabled = true;

                    curBehaviour = MonsterBehaviour.Stand;
                    // PlayNow starts the clip at once instead of waiting for the current one to
                    // finish.
                    animationMonster.PlayQueued("Stand", QueueMode.PlayNow);
                }
                break;
            //跑动状态
            case MonsterBehaviour.Run:
                // The default speed of -50 moves the monster backward relative to its Init
                // rotation, 0.5 units per update.
                targetOffV3 = targetQuaternion * Vector3.forward * Speed;
                transform.position += Vector3.Lerp(Vector3.zero, targetOffV3, FIXDEATTIME);
                // The object moves on every Run update, but the clip is queued just once, on
                // entering Run.
                if (curBehaviour != MonsterBehaviour.Run)
                {
                    curBehaviour = MonsterBehaviour.Run;
                    animationMonster.PlayQueued("Run", QueueMode.PlayNow);
                }
                break;
            //死亡状态
            case MonsterBehaviour.Die:
                if (curBehaviour != MonsterBehaviour.Die)
                {
                    curBehaviour = MonsterBehaviour.Die;
                    animationMonster.PlayQueued("Die", QueueMode.PlayNow);
                }
                break;
            default:
                break;
        }
    }
}
