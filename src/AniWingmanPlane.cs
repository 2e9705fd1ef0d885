/*
 * Wingman plane with its own weaker PlaneLogic setup. On each update it is placed at the given
 * position plus a fixed offset and fires from there.
 */
using UnityEngine;

public class AniWingmanPlane : AniPlaneBase {
	private Vector3 offsetV3;
	public override void Init (){
		PlaneLogicInit pInit = new PlaneLogicInit();
		pInit.BulletID = "40052";
		pInit.BulletPath = "Prefabs/GameScene/Prop/ERBox01";
		pInit.BulletIntervarl = 0.8f;
		pInit.Direction = Vector3.forward;
		pInit.Speed = 1f;
		pInit.Life = 3;
		pInit.MaxLife = 3;
		pInit.ExplosionEnergy = 10;

		pLogic = new PlaneLogic();
		pLogic.Init(pInit);
		pLogic.InitShotPoint(transform.GetChild(0).Find("ShotPoint"));
	}

	public override void UpdateBehaviour (float deltaTime, Vector3 pos, int state, int section)
	{
		base.UpdateBehaviour (deltaTime, pos, state, section);
		
		transform.position = pos + offsetV3;
		pLogic.Shot (transform.position);
	}

	public override void SetTargetPos (Vector3 pos)
	{
		base.SetTargetPos (pos);
		// The passed position is stored as an offset from the followed position, not as a world
		// target.
		offsetV3 = pos;
	}

	public override void Recycle (){
		gameObject.SetActive(false);
		// Recycling hides the plane and asks PlanePlayer to destroy this wingman by NameID.
		PlanePlayer.Instance.DestroyWingman (NameID);
	}
}
