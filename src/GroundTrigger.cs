/*
 * Feet trigger on a child two levels below the runner that keeps its grounded flag. Entering or
 * staying in any of five surface layers (ground, obstacle, water, magma, trigger ground) sets the
 * flag true, and leaving one sets it false. All three handlers share the same layer test and do
 * nothing if no runner was found.
 */
using UnityEngine;

public class GroundTrigger : MonoBehaviour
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

        if (other.gameObject.layer == (int)(LayerType.Ground) ||
            other.gameObject.layer == (int)(LayerType.Obstacle) ||
            other.gameObject.layer == (int)(LayerType.Water) ||
            other.gameObject.layer == (int)(LayerType.Magma) ||
            other.gameObject.layer == (int)(LayerType.TriggerGround))
        {
            // Entering sets the flag once; the Stay handler below repeats it on each physics step
            // while contact lasts.
            mSEH.SetGround(true);
        }
    }

    /// <summary>
    /// 碰撞停留
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerStay(Collider other)
    {
        if (mSEH == null)
        {
            return;
        }

        if (other.gameObject.layer == (int)(LayerType.Ground) ||
            other.gameObject.layer == (int)(LayerType.Obstacle) ||
            other.gameObject.layer == (int)(LayerType.Water) ||
            other.gameObject.layer == (int)(LayerType.Magma) ||
            other.gameObject.layer == (int)(LayerType.TriggerGround))
        {
            // Reasserting true on every step restores the flag when leaving one surface cleared it
            // while another matching surface is still touched.
            mSEH.SetGround(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (mSEH == null)
        {
            return;
        }

        if (other.gameObject.layer == (int)(LayerType.Ground) ||
            other.gameObject.layer == (int)(LayerType.Obstacle) ||
            other.gameObject.layer == (int)(LayerType.Water) ||
            other.gameObject.layer == (int)(LayerType.Magma) ||
            other.gameObject.layer == (int)(LayerType.TriggerGround))
        {
            // Leaving any one matching surface clears the flag at once, even if another is still
            // overlapped, until the next Stay call sets it again.
            mSEH.SetGround(false);
        }
    }
}
