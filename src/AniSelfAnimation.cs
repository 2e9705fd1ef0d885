/*
 * Keeps the SelfAnimation child hidden from Init until StartAni activates it, so its animation
 * begins only when the unit starts.
 */
using UnityEngine;

public class AniSelfAnimation : AniBase {
	private static string AniTfName = "SelfAnimation";
	private Transform AniTf;

	public override void Init ()
	{
		base.Init ();

		AniTf = transform.GetChild (0).Find (AniTfName);
		AniTf.gameObject.SetActive (false);
	}

	public override void StartAni ()
	{
		base.StartAni ();

		AniTf.gameObject.SetActive (true);
	}
}
