/*
 * Plays a looping ground animation. Init finds the Animation under child 0's "Ground", picks its
 * idle and action clips by name and starts idle, with the optional ground effect hidden. StartAni
 * switches to the action clip and shows the effect.
 */
using UnityEngine;

/// <summary>
/// 漂浮movie贴图动画
/// </summary>
public class AniFloat : AniBase
{

    private const string GroundName = "Ground";
    private const string GroundEffect = "Ground/Escene_02_016";
    /// <summary>
    /// 动作动画 key名
    /// </summary>
    private const string ActionKeyName = "Action";

    private string ActionName;

    private Animation GroundAni;

    private Transform GroundEffectTF;

    public override void Init()
    {
        base.Init();

        GroundAni = transform.GetChild(0).Find(GroundName).GetComponent<Animation>();

        GroundEffectTF = transform.GetChild(0).Find(GroundEffect);
        // The effect child may be absent; every access checks for null first.
        if(GroundEffectTF!=null)
            GroundEffectTF.gameObject.SetActive(false);

        // A clip whose name contains "Idle" is taken as idle before the "Action" test, and if
        // several clips match, the last one in iteration wins.
        foreach (AnimationState Item in GroundAni)
        {
            if (Item.name.Contains(IdleKeyName))
            {
                IdleName = Item.name;
            }
            else if (Item.name.Contains(ActionKeyName))
            {
                ActionName = Item.name;
            }
        }

        GroundAni.Play(IdleName);
    }

    /// <summary>
    /// 引动
    /// </summary>
    public override void StartAni()
    {
        base.StartAni();
        GroundAni.Play(ActionName);
        if(GroundEffectTF!=null)
            GroundEffectTF.gameObject.SetActive(true);
    }

}
