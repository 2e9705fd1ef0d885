/*
 * Adds an effect node to the rotating suck behaviour: the node at EffectPath under the first child
 * is hidden at Init and shown on StartAni.
 */
using UnityEngine;

public class AniSelfSuckEffectRot : AniSelfSuckRot {

	public override void Init ()
	{
		base.Init ();

		effectTf = transform.GetChild (0).Find (EffectPath);
		effectTf.gameObject.SetActive (false);
	}

	public override void StartAni ()
	{
		base.StartAni ();

		effectTf.gameObject.SetActive (true);
	}

	public override void UpdateBehaviour (float deltaTime, Vector3 pos, int state, int section)
	{
		base.UpdateBehaviour (deltaTime, pos, state, section);
	}
}
