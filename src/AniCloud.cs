/*
 * Turns a cloud each update so it faces directly away from a point HeightOffset above the main
 * camera.
 */
using UnityEngine;

public class AniCloud : AniBase {
    /// <summary>
    /// 高度偏移量
    /// </summary>
    public float HeightOffset;

    /// <summary>
    /// 线性强度
    /// </summary>
    public float strength = 1;
    public override void Init()
    {
        base.Init();

    }

    public override void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateBehaviour(deltaTime, pos, state, section);



        //获得摄像机方向
        Vector3 v3 = SEHCameraManage.Instance.pCamera.transform.position;
        //获得云的渲染点
        Vector3 playerV3 = new Vector3(v3.x, v3.y + HeightOffset, v3.z);
        //获得云的方向向量
        Vector3 dir = ((transform.position - playerV3)) * strength;

        // A positive strength does not change the facing, because only the direction matters to
        // LookAt; a negative strength turns the cloud toward the point.
        transform.LookAt(transform.position + dir);
    }

}
