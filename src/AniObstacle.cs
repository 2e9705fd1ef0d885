/*
 * An obstacle that only records its starting rotation in Init.
 */
using UnityEngine;


public class AniObstacle : AniBase
{

    public override void Init()
    {
        base.Init();
    }

}
