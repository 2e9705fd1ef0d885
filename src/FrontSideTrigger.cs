/*
 * Front trigger on a child two levels below the runner that decides how a head-on contact ends the
 * run. A moving platform kills the runner and plays a hit effect. A rocket frame kills it, hides
 * the frame and shakes the camera, and an obstacle is handed to Die. Nothing happens if the runner
 * is already dead or was not found.
 */
using UnityEngine;

/// <summary>
/// Front side trigger.
/// 角色正上方的碰撞器
/// 当碰到障碍物移动中心板的时候，主角报废，如果是其他的则表现相应的效果
/// </summary>
public class FrontSideTrigger : MonoBehaviour
{
    private SEHRunner mSEH;

    private void Awake()
    {
        mSEH = transform.parent.parent.GetComponent<SEHRunner>();
    }

    /// <summary>
    /// 碰撞进入
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (mSEH == null)
        {
            return;
        }

        if (!mSEH.IsPlayerDie())
        {
            //碰到移动平台
            if (other.transform.gameObject.layer == (int)(LayerType.Movezone))
            {
                mSEH.Die(SEHRunner.EDieEventType.Normal);

                if (mSEH.pSEHEft != null)
                {
                    mSEH.pSEHEft.PlayerHitEff();
                }
            }
            //碰到辅助器
            else if (other.transform.gameObject.layer == (int)(LayerType.RocketFrame))
            {
                mSEH.Die(SEHRunner.EDieEventType.Normal);
                other.transform.gameObject.SetActive(false);
                SEHCameraManage.Instance.StarCameraShake(CameraShakeType.SpeedUp);
            }
            //障碍物
            else if (other.gameObject.layer == (int)(LayerType.Obstacle))
            {
                Die(other);
            }
        }
    }

    /// <summary>
    /// 碰到障碍物的处理
    /// </summary>
    /// <param name="other"></param>
    private void Die(Collider other)
    {
        ObstacleBaseCollider obstacleBase = null;
        // Obstacles not tagged Car or HeadCar cause a normal death; cars instead cause a Fly death
        // that carries the car's hit value.
        if (other.transform.tag != "Car" && other.transform.tag != "HeadCar")
        {
            mSEH.Die(SEHRunner.EDieEventType.Normal);
            // Die has already been called, so this block runs only if IsPlayerDie still reports
            // false afterwards; the obstacle is then removed and its explosion played.
            if (!mSEH.IsPlayerDie())
            {
                // The object hidden is the collider's great-grandparent, so the collider is
                // expected three levels below the obstacle root.
                other.transform.parent.parent.parent.gameObject.SetActive(false);
                if (mSEH.pSEHEft != null)
                {
                    mSEH.pSEHEft.CreateObstacleBombEff();
                }
            }
        }
        else
        {
            obstacleBase = other.GetComponent<ObstacleBaseCollider>();
            if (obstacleBase != null)
            {
                mSEH.Die(SEHRunner.EDieEventType.Fly, obstacleBase.ObHitValue);
                if (!mSEH.IsPlayerDie())
                {
                    // Cars are recycled through their own collider component rather than hidden
                    // directly.
                    obstacleBase.RecycleParent();
                    if (mSEH.pSEHEft != null)
                    {
                        mSEH.pSEHEft.CreateObstacleBombEff();
                    }
                }
            }
            else
            {
                Debug.LogError("碰撞空啊");
            }
        }
    }
}
