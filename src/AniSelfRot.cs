/*
 * Spins the object about its y axis by SelfRotation degrees on every update, after the base
 * behaviour runs.
 */
using UnityEngine;

public class AniSelfRot : AniBase {
	public float SelfRotation = 10f;

	public override void Init (){
		base.Init ();
	}

	public override void UpdateBehaviour (float deltaTime, Vector3 pos, int state, int section)
	{
		base.UpdateBehaviour (deltaTime, pos, state, section);

		transform.Rotate (new Vector3 (0, SelfRotation, 0));
	}
}
