/*
 * Uses the same plane setup as the shooting enemy plane, but each update only moves it through
 * PlaneLogic and never calls Shot.
 */
using UnityEngine;

public class AniEnemyPlane01 : AniPlaneBase
{
    public override void Init()
    {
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

    public override void UpdateBehaviour(float deltaTime , Vector3 pos, int state, int section)
    {

        base.UpdateBehaviour( deltaTime , pos, state, section);

        Vector3 V3 = transform.position;

        // MoveDirection updates the copied position through ref, and the result is written back to
        // the transform.
        pLogic.MoveDirection(ref V3);

        transform.position = V3;
    }

    public override void Recycle()
    {
        gameObject.SetActive(false);
    }

}
