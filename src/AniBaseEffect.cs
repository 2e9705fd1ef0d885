/*
 * Keeps the "EffectAnimation" child under child 0 hidden from Init until StartAni turns it on;
 * Init must run first.
 */
using UnityEngine;

public class AniBaseEffect : AniBase
{
    public override void Init()
    {
        base.Init();

        effectTf = transform.GetChild(0).Find(EffectPath);
        effectTf.gameObject.SetActive(false);
    }

    public override void StartAni()
    {
        base.StartAni();

        effectTf.gameObject.SetActive(true);

        switch (Type)
        {
            case PropType.ObstacleFan:
                break;
            default:
                break;
        }
    }
}
