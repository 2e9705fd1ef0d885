/*
 * Trigger on a child two levels below the runner that starts a water or magma death on entering
 * those layers. It does nothing if the runner reports a lock state or was not found.
 */
using UnityEngine;

/// <summary>
/// Water side trigger.
/// 碰到水触发
/// </summary>
public class WaterSideTrigger : MonoBehaviour
{
    private SEHRunner mSEH;

    private void Awake()
    {
        mSEH = transform.parent.parent.GetComponent<SEHRunner>();
    }

    /// <summary>
    /// 碰撞进入
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        if (mSEH == null)
        {
            return;
        }

        if (mSEH.LockStatue())
        {
            return;
        }

        // Water and magma each pass their own death type to Die.
        if (other.gameObject.layer == (int)(LayerType.Water))
        {
            mSEH.Die(SEHRunner.EDieEventType.Water);
        }
        else if (other.gameObject.layer == (int)(LayerType.Magma))
        {
            mSEH.Die(SEHRunner.EDieEventType.Magma);
        }
    }
}
