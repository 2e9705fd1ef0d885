/*
 * Monster whose only per-step behaviour is the base class's SimpleMove.
 */
using UnityEngine;

public class SimpleDragon : SimpleMonsterBase
{
    protected override void OnFixedUpdate()
    {
        SimpleMove();
    }
}
