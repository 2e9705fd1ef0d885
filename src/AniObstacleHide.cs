/*
 * Deactivates the obstacle whenever the timed ActionAni is called; the time value is ignored.
 */
using UnityEngine;

public class AniObstacleHide : AniBase
{

    public override void ActionAni(float time)
    {
        base.ActionAni(time);
        this.gameObject.SetActive(false);
    }
}
