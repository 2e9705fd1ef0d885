/*
 * Side trigger on a child two levels below the runner. When an obstacle enters it while the player
 * is alive, it pushes the runner toward the opposite side and stuns it. It then reports the hit to
 * the scene counter, audio and task tracking singletons, each checked for null first, so any of
 * them may be absent.
 */
using UnityEngine;

public class BothSideTrigger : MonoBehaviour
{
    /// <summary>
    /// 显示左右碰撞的类型
    /// </summary>
    public enum ESideType
    {
        Left,
        Right,
    }

    private SEHRunner mSEH;

    public ESideType pESideType;

    private void Awake()
    {
        // Looks up the runner on the grandparent; if none is found, mSEH stays null and every
        // trigger below is ignored.
        mSEH = transform.parent.parent.GetComponent<SEHRunner>();
    }

    /// <summary>
    /// 碰撞进入
    /// 切换左右移
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        if (mSEH == null)
        {
            return;
        }

        if (other.gameObject.layer == (int)(LayerType.Obstacle) && !mSEH.IsPlayerDie())
        {
            switch (pESideType)
            {
                // A hit on the left side moves the runner right and a hit on the right moves it
                // left; both then call Faint.
                case ESideType.Left:
                    mSEH.CallRMove();
                    mSEH.Faint();
                    break;
                case ESideType.Right:
                    mSEH.CallLMove();
                    mSEH.Faint();
                    break;
            }

            //进入碰撞的话，要记录相应有几次撞到两侧
            if (SceneSectionManager.Instance != null)
            {
                SceneSectionManager.Instance.pSideImpact++;
            }

			//添加碰撞声音
			if (SEHAudioManager.Instance != null)
			{
                SEHAudioManager.Instance.PlayAudio("crash_2",false,true,AudioType.Sound);
			}

            //添加两侧的碰撞记录
            if (TaskCalManager.Instance != null)
            {
                TaskCalManager.Instance.Collision(TaskCalType.HitObstacleX);
            }
        }
    }
}
