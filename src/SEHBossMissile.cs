/*
 * Flies a boss missile along a list of points from ItemSpawnerHelper, offset by the missile's
 * position at the time Init is called. Each fixed step it turns toward the next point and moves
 * 0.8 units. Once 20 units behind the player it deactivates so the boss pool can reuse it.
 */
using System.Collections.Generic;
using UnityEngine;
using SEH_NOAH;

/// <summary>
/// Boss飞弹脚本
/// </summary>
public class SEHBossMissile : MonoBehaviour 
{
    float m_fSpeed = 0.8f;

    public float m_fDis = 50.0f;             // 飞行距离
    public float mfGravity = 30.0f; 
    
    Vector3 m_FirePoint;                //发射点

    public Vector3 m_axisAngel; 

    List<Vector3> m_lstSpawnItemPos = new List<Vector3>();  // 飞行路径点列表
    int m_iSpawnItemID;

    GameObject m_bossObj;
    
	void Start () 
	{
	}

    /// <summary>
    /// 初始化子弹
    /// </summary>
    public void Init()
    {
        m_lstSpawnItemPos = ItemSpawnerHelper.GenerateGoldPositions( ItemSpawnerHelper.AlignMode.HalfCircle, Vector3.zero, 20, 20.0f, 1.0f, m_fDis, mfGravity, m_axisAngel, 0);

        for ( int i = 0; i < m_lstSpawnItemPos.Count; i++)
        {
            m_lstSpawnItemPos[i] += this.transform.position;
        }

        m_iSpawnItemID = 0;    
    }

	void FixedUpdate () 
    {
        UserCtl player = SEHCharacterManager.Instance.pPlayer;
        if (player == null)
        {
            return;
        }

        // A point within one step counts as reached; after the last point the missile stops
        // moving.
        if ( m_iSpawnItemID < m_lstSpawnItemPos.Count  )
        {
            this.transform.LookAt( m_lstSpawnItemPos[m_iSpawnItemID]);
            
            if (Vector3.Distance(this.transform.position, m_lstSpawnItemPos[m_iSpawnItemID]) <= m_fSpeed)
            {
                m_iSpawnItemID++;
            }

            this.transform.position += this.transform.rotation * new Vector3(0, 0, m_fSpeed);
        }

        if (player.transform.position.z - this.transform.position.z > 20)
        {
            gameObject.SetActive(false);
        }   
	}
}
