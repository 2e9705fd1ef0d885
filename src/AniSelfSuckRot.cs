/*
 * Combines the magnet and scale logic of AniSelfSuck with a y-axis spin of SelfRotation degrees on
 * each update.
 */
using UnityEngine;

public class AniSelfSuckRot : AniSelfSuck {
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
