/*
 * Deactivates the object EffectHideTime seconds after each Init, using a coroutine on scaled time.
 */
using UnityEngine;
using System.Collections;

public class AniEffectBase : AniBase
{

    public float EffectHideTime = 1f;

    public override void Init()
    {
        base.Init();
        // Each Init call starts another timer, and deactivating the object stops any that are
        // pending.
        StartCoroutine(EffectHide(EffectHideTime));
    }

    IEnumerator EffectHide(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }
}
