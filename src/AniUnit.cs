/*
 * Adds nothing to AniBase; it only gives the base behaviour a concrete component.
 */
using UnityEngine;

public class AniUnit : AniBase {

}
