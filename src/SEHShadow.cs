/*
 * Each frame puts this object under its target, which defaults to the player, plus Offset. Its
 * height is that of the ground found by a raycast along the target's own down axis, or y -1000
 * when no ground is hit.
 */
using UnityEngine;

/// <summary>
/// 影子
/// 在物体上新增一个子节点挂上该脚本（注：不要缩放子节点，因为收到父级影响的话，影子也会变大）
/// 调整参数Offset 直到影子合适
/// </summary>
public class SEHShadow : MonoBehaviour
{
    //物体在场景中初始化时的位置
    private Vector3 initPos;
    public GameObject target;
    public Vector3 Offset = new Vector3(0.0f, 0.0f, 0.0f);
    private Transform myTrans;
    private void Awake()
    {
        myTrans = this.transform;
    }

    void Start()
    {
    }

    void Update()
    {
        if (target == null)
        {
            target = SEHCharacterManager.Instance.pPlayer.gameObject;
        }
        //设置自己的影子位置，x轴和z轴跟随目标，y轴保持不变
        Vector3 pos= target.transform.position;
        RaycastHit hit;
        // Starts one unit along the target's up axis and checks layers 22, 18 and 13, so a tilted
        // target casts along its tilt.
        if (Physics.Raycast(target.transform.position + target.transform.up, target.transform.up*-1, out hit, float.MaxValue, (1 << 22 | 1 << 18 | 1 << 13)))
        {
            pos.y = hit.point.y;
        }
        else
        {
            pos.y = -1000f;
        }
        myTrans.position = pos +Offset;
    }
}
