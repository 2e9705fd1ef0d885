/*
 * Timed lightning segment whose collider is off for the first 0.8 seconds after Init. From 0.8 to
 * 1.5 seconds it is on, with one camera shake when it first turns on. At 4 seconds the timer and
 * shake flag reset and the object disables itself.
 */
using UnityEngine;

/// <summary>
/// 闪电片段容器作用类
/// </summary>
public class SEHBossThunder : MonoBehaviour
{
    private BoxCollider m_boxCollider;

    private float m_fTime = 0;

    private bool m_bIsCameraShake = false;

    private void Start()
    {
        Init();
    }

    public void Init()
    {
        if (m_boxCollider == null)
        {
            m_boxCollider = transform.GetComponent<BoxCollider>();
        }
        // Init is called only from Start, so reuse after disabling depends on the reset at the 4
        // second mark.
        m_boxCollider.enabled = false;
        m_fTime = 0;
        m_bIsCameraShake = true;
    }

    private void FixedUpdate()
    {
        m_fTime += Time.deltaTime;

        // From 0.8 to 1.5 seconds this turns the collider on each step; past 1.5 the check below
        // turns it off again in the same step.
        if (m_fTime >= 0.8f)
        {
            m_boxCollider.enabled = true;

            //震屏
            if (m_bIsCameraShake)
            {
                m_bIsCameraShake = false;
                SEHCameraManage.Instance.StarCameraShake(CameraShakeType.Thunder);
            }
        }
        if (m_fTime >= 1.5f)
        {
            m_boxCollider.enabled = false;
        }
        if (m_fTime >= 4)
        {
            m_fTime = 0;
            m_bIsCameraShake = true;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 主角碰撞事件
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.gameObject.layer == (int)(LayerType.Player))
        {
            
        }
    }
}
