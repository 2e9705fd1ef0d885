/*
 * Player plane that builds its own PlaneLogic with fixed bullet, interval, speed and life
 * settings. On each update it moves toward its target, fires from the new position, then advances
 * along its direction.
 */
using UnityEngine;

public class AniPlayerPlane : AniPlaneBase {
	public override void Init (){
		PlaneLogicInit pInit = new PlaneLogicInit();
		pInit.BulletID = "40052";
		pInit.BulletPath = "Prefabs/GameScene/Prop/ERBox01";
		pInit.BulletIntervarl = 0.4f;
		pInit.Direction = Vector3.forward;
		pInit.Speed = 2f;
		pInit.Life = 10;
		pInit.MaxLife = 10;
		pInit.ExplosionEnergy = 100;

		pLogic = new PlaneLogic();
		pLogic.Init(pInit);
		pLogic.InitShotPoint(transform.GetChild(0).Find("ShotPoint"));
	}
	public override void UpdateBehaviour (){
		base.UpdateBehaviour();

		Vector3 pPos = transform.position;
		// The position is passed by ref so both move steps update the same value, which is written
		// back to the transform at the end.
		pLogic.MoveToTarget(ref pPos);
		pLogic.Shot(pPos);
		pLogic.MoveDirection(ref pPos);

		transform.position = pPos;
	}
	public override void SetTargetPos (Vector3 pos)
	{
		pLogic.SetTheTarget(pos);
	}
	public override void Recycle (){
		gameObject.SetActive(false);
		PlanePlayer.Instance.RecycleWingmans();
	}
}
