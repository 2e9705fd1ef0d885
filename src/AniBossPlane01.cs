/*
 * A plane with no added behaviour; its pLogic stays null, so ExplosionEnergy returns 0.
 */
using UnityEngine;

public class AniBossPlane01 : AniPlaneBase
{
}
