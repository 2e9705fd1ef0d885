/*
 * Has no members, so pLogic stays null; Damage has no effect and ExplosionEnergy returns 0.
 */
using UnityEngine;

public class AniEnemyPlane02 : AniPlaneBase
{

}
