/*
 * Moves the camera each physics step to a point behind the player, at distance along the player's
 * facing and at a smoothed height. The target height comes from the player's position, a falling
 * offset or the ground height, and is eased with heightDamping or snapped for 30 steps after
 * SetMomentWantedHeight. The ESmoothFollow state picks how distance behaves: fixed, pulled toward
 * m_fPullFarValue, eased back to its start value and then returned to None, or with smoothed x and
 * rotation. ChangeHeight and ChangeDis start eases that FixedUpdate finishes, while the ChangeLerp
 * methods move one step per call.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour 
{
    /// <summary>
    /// Filled from the player on the first step that has one; pTarget throws until then.
    /// </summary>
    private SEHRunner target;
    public float distance = 10.0f;
    public float height = 5.0f;
    /// <summary>
    /// Defaults to 0, which makes the Lerp factor zero, so the camera keeps its current y.
    /// </summary>
    public float heightDamping;

    private float m_fCurDis;
    private float m_fCurHeight;
    private float m_fInitDistance;
    private float m_fInitHeight;
    private ESmoothFollow mESmoothFollow;
    private bool m_bIsChangeHeight;
    private bool m_bIsChangeDis;

    private float m_fPullFarValue;
    private float m_fPullFarTime;
    private bool m_bIsMomentWantedHeight;
    private int m_iMomentWantedHeightCount;

    public bool pIsFollowTargetHight;

    private float mFallingOffset;
    private bool mIsFallingFollow;

    public GameObject pTarget { get { return target.gameObject; } }
    public bool pIsFallingFollow { get { return mIsFallingFollow; } }
    // Use this for initialization
    void Start()
    {
        m_bIsChangeHeight = false;
        m_bIsChangeDis = false;
        // Keeps the inspector values that the reset methods and ResetPullFar move back to.
        m_fInitDistance = distance;
        mESmoothFollow = ESmoothFollow.None;
        m_fInitHeight = height;
        m_bIsMomentWantedHeight = false;
        m_fPullFarTime = 5;
    }

    void FixedUpdate()
    {
        // With no player the camera stays where it is.
        if (SEHCharacterManager.Instance.pPlayer == null)
        {
            return;
        }

        if (target == null)
        {
            target = SEHCharacterManager.Instance.pPlayer;
        }

        // Following the target's height takes precedence over falling follow, which takes
        // precedence over the ground height.
        float wantedHeight = 0f;
        if (pIsFollowTargetHight)
        {
            wantedHeight = target.transform.position.y + height;
        }
        else if (mIsFallingFollow)
        {
            wantedHeight = target.transform.position.y + mFallingOffset + height;
        }
        else
        {
            wantedHeight = SEHCharacterManager.Instance.pPlayer.pGroundHeight + height;
        }
        float currentHeight = transform.position.y;

        if (m_bIsMomentWantedHeight)
        {
            // Uses the target's height directly, skipping smoothing, for 30 FixedUpdate calls (0.6
            // s at a 0.02 s fixed step).
            currentHeight = target.transform.position.y + height;
            m_iMomentWantedHeightCount++;
            if (m_iMomentWantedHeightCount >= 30)
            {
                m_bIsMomentWantedHeight = false;
            }
        }
        else
        {
            // Time.deltaTime inside FixedUpdate is the fixed step; e.g. heightDamping 2 at 0.02 s
            // closes 4% of the gap per step.
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        }

        Vector3 targetPos = target.transform.position;
        switch (mESmoothFollow)
        {
            case ESmoothFollow.None:
                // The rotated offset places the camera behind the target along its facing.
                Vector3 tt = target.transform.rotation * new Vector3(0, 0, -distance) + new Vector3(targetPos.x, currentHeight, targetPos.z);
                transform.position = tt;
                break;
            case ESmoothFollow.PullFar:
                // Never ends by itself; only SetCamStatue leaves this state.
                distance = Mathf.Lerp(distance, m_fPullFarValue, Time.deltaTime * m_fPullFarTime);
                transform.position = target.transform.rotation * new Vector3(0, 0, -distance) + new Vector3(targetPos.x, currentHeight, targetPos.z);
                break;
            case ESmoothFollow.ResetPullFar:
                // Eases back at a fixed rate of 6, whatever SetPullFarTime set.
                distance = Mathf.Lerp(distance, m_fInitDistance, Time.deltaTime * 6);
                transform.position = target.transform.rotation * new Vector3(0, 0, -distance) + new Vector3(targetPos.x, currentHeight, targetPos.z);
                // Within 0.05 it snaps to the initial distance and returns to None.
                if (Mathf.Abs(distance - m_fInitDistance) <= 0.05f)
                {
                    distance = m_fInitDistance;
                    SetCamStatue(ESmoothFollow.None);
                }
                break;
            case ESmoothFollow.RoadPointS:
                Vector3 re = target.transform.rotation * new Vector3(0, 0, -distance) + new Vector3(targetPos.x, currentHeight, targetPos.z);
                // Only x is smoothed; y and z follow at once.
                re.x = Mathf.Lerp(transform.position.x , re.x, Time.deltaTime * 8);
                transform.position = re;
                break;
        }

        if (mESmoothFollow == ESmoothFollow.RoadPointS)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, target.transform.rotation, Time.deltaTime * 5);
        }

        if (m_bIsChangeHeight)
        {
            float fTempHeight = Mathf.Lerp(height, m_fCurHeight, Time.deltaTime * 7);
            height = fTempHeight;
            // Stops only when the Lerp comes within float precision of the goal, which may take many steps.
            if (Mathf.Approximately(m_fCurHeight, fTempHeight))
            {
                height = m_fCurHeight;
                m_bIsChangeHeight = false;
            }
        }

        if (m_bIsChangeDis)
        {
            float fTempDis = Mathf.Lerp(distance, m_fCurDis, Time.deltaTime * 7);
            distance = fTempDis;
            if (Mathf.Approximately(m_fCurDis, fTempDis))
            {
                distance = m_fCurDis;
                m_bIsChangeDis = false;
            }
        }
    }

    /// <summary>
    /// Only stores the state; FixedUpdate acts on it from its next call.
    /// </summary>
    public void SetCamStatue(ESmoothFollow _statue)
    {
        mESmoothFollow = _statue;
        switch (mESmoothFollow)
        {
            case ESmoothFollow.None: break;
            case ESmoothFollow.PullFar: break;
            case ESmoothFollow.ResetPullFar: break;
        }
    }

    public void SetPullFarValue(float _value)
    {
        m_fPullFarValue = _value;
    }

    public void SetPullFarTime(float _time)
    {
        m_fPullFarTime = _time;
    }

    public void ChangeHeight(float _height)
    {
        m_bIsChangeHeight = true;
        m_fCurHeight = _height;
    }

    public void ResetChangeHeight()
    {
        m_bIsChangeHeight = true;
        m_fCurHeight = m_fInitHeight;
    }

    public void ChangeLerpDie(float _dis, float _time = 1)
    {
        // Moves a single step toward _dis per call, so callers must repeat it each frame.
        distance = Mathf.Lerp(distance, _dis, Time.deltaTime * _time);
    }

    public void ResetChangeLerpDie(float _time = 1)
    {
        distance = Mathf.Lerp(distance, m_fInitDistance, Time.deltaTime * _time);
    }

    public void ChangeLerpHeight(float _height, float _time = 1)
    {
        height = Mathf.Lerp(height, _height, Time.deltaTime * _time);
    }

    public void ResetChangeLerpHeight(float _time = 1)
    {
        height = Mathf.Lerp(height, m_fInitHeight, Time.deltaTime * _time);
    }

    public void SetMomentWantedHeight()
    {
        // Resets the counter so a repeated call restarts the full 30 steps.
        m_iMomentWantedHeightCount = 0;
        m_bIsMomentWantedHeight = true;
    }

    public void ChangeDis(float _dis)
    {
        m_bIsChangeDis = true;
        m_fCurDis = _dis;
    }

    public void ActiveFallingFollow(bool value, float offset)
    {
        mIsFallingFollow = value;
        // The offset is used only while pIsFollowTargetHight is false.
        mFallingOffset = offset;
    }
}
