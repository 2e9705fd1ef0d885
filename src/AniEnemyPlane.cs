/*
 * Sets up a plane that both shoots and moves each update. Init configures its PlaneLogic with
 * fixed bullet, speed and life values. Recycle deactivates it when the AniPlaneBase damage
 * handling reports it destroyed.
 */
using UnityEngine;
/// <summary>
/// 左右摆动追踪的小型飞机  3发
/// </summary>
public class AniEnemyPlane : AniPlaneBase
{
    public override void Init()
    {
        // Does not call base.Init, so the update works from the current position and not
        // targetQuaternion.
        PlaneLogicInit logicInit = new PlaneLogicInit();
        logicInit.BulletID = "40195";
        logicInit.BulletPath = "Prefabs/GameScene/Prop/EEBox01";
        logicInit.BulletIntervarl = 0.8f;
        logicInit.Direction = Vector3.back;
        logicInit.Speed = 1;
        logicInit.Life = 3;
        logicInit.MaxLife = 3;
        logicInit.ExplosionEnergy = 10;

        pLogic = new PlaneLogic();
        pLogic.Init(logicInit);
        pLogic.InitShotPoint(transform.GetChild(0).Find("ShotPoint"));
    }


    public override void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {

        base.UpdateBehaviour(deltaTime, pos, state, section);

        Vector3 V3 = transform.position;

        // Shoots from the position before this update's move, then writes back the position that
        // MoveDirection updated through ref.
        pLogic.Shot(V3);

        pLogic.MoveDirection(ref V3);

        transform.position = V3;
    }

    public override void Recycle()
    {
        gameObject.SetActive(false);
    }
}
