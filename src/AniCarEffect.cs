/*
 * Adds a visible effect and a one-shot horn to a moving car. The effect is enabled at StartAni
 * when the raw reset speed was non-zero. The horn plays once, the first time the car is within
 * NearEffectDis ahead of the given position along z.
 */
using UnityEngine;

public class AniCarEffect : AniCar
{
    /// <summary>
    /// 近距离掉落触发
    /// </summary>
    public bool NearEffectTrigger;
    public float NearEffectDis;

    /// <summary>
    /// 进距离效果是否可以使用
    /// </summary>
    private bool NearEffectCanUse;
    /// <summary>
    /// 本身效果是否可以使用
    /// </summary>
    private bool EffectCanUse;

    /// <summary>
    /// z of this car minus the supplied position's z; it is recomputed every update even when the
    /// base class skipped movement.
    /// </summary>
    private float ZAXIS_OFF;

    public override void Init()
    {
        base.Init();

        effectTf = transform.GetChild(0).Find(EffectPath);
        effectTf.gameObject.SetActive(false);

        NearEffectCanUse = true;
    }

    public override void ResetBaseData(int speed)
    {
        base.ResetBaseData(speed);
        // Tests the raw argument, so a speed of 3 enables the effect even though the base class
        // set Speed to 0.
        EffectCanUse = speed == 0 ? false : true;
    }

    public override void StartAni()
    {
        base.StartAni();
        if (EffectCanUse)
        {
            effectTf.gameObject.SetActive(true);
        }
    }

    public override void UpdateBehaviour(Vector3 pos, int state)
    {
        base.UpdateBehaviour(pos, state);
        ZAXIS_OFF = (transform.position.z -  pos.z);

        // Also true when the car is behind the position, because the gap is then negative.
        bool nearEffectCondition = ZAXIS_OFF < NearEffectDis;

        if (NearEffectCanUse&& nearEffectCondition && NearEffectTrigger && EffectCanUse) {
            // Cleared after one play and reset only in Init, so the horn sounds once per Init.
            NearEffectCanUse = false;
            SEHAudioManager.Instance.PlayAudio("trumpet", false, true, AudioType.Sound);
        }
    }
}
