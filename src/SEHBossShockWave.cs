/*
 * Moves a boss shockwave 1 unit (50 × 0.02) per fixed step along its local backward axis and
 * deactivates it for reuse once it is 30 units behind the player.
 */
using UnityEngine;

/// <summary>
/// Boss地面冲击波，只有z轴的移动
/// </summary>
public class SEHBossShockWave : MonoBehaviour
{
    float m_fSpeed = 50.0f;

    Vector3 m_angle;

	void Start ()
    {
        
	}

    void FixedUpdate()
    {
        UserCtl player = SEHCharacterManager.Instance.pPlayer;
        if (player == null)
        {
            return;
        }

        transform.Translate(Vector3.forward * -m_fSpeed * 0.02f);

        if (player.transform.position.z - transform.position.z > 30)
        {
            gameObject.SetActive(false);
        }   
    }
}
