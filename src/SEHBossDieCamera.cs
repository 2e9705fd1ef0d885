using UnityEngine;

public class SEHBossDieCamera : MonoBehaviour {

    private SEHBossLogic2 m_bossLogic;
    private float m_fTime = 5.5f;
    private float m_fCurTime;
    private float m_fD;

    private Vector3 m_valuePos;
    private Vector3 m_valueAngle;

    private float m_fSpeed = 5;

	// Use this for initialization
	void Start () {
        Vector3 posTmp = transform.position;
        posTmp.y -= 2;
        // Offset of two units down, applied over the whole m_fTime.
        m_valuePos = posTmp - transform.position;

        Vector3 angleTmp = transform.eulerAngles;
        angleTmp.x -= 3;
        m_valueAngle = angleTmp - transform.eulerAngles;
	}
	
    public void SetBossObj(SEHBossLogic2 _bossLogic)
    {
        m_bossLogic = _bossLogic;
    }

    void FixedUpdate()
    {
        // Each fixed step moves 0.02/m_fTime of the offset, so with a 0.02 s fixed step and 5.5 s
        // the camera ends about 2 units lower and 3 degrees pitched up.
        transform.position = transform.position + m_valuePos * (1 / m_fTime *0.02f);
        transform.eulerAngles = transform.eulerAngles + m_valueAngle * (1 / m_fTime * 0.02f);
        m_fCurTime += Time.deltaTime;
        if (m_fCurTime >= m_fTime)
        {
            // Requires SetBossObj to have been called first, or this throws.
            m_bossLogic.SetBossStatus(SEHBossLogic2.BossStatus.Destory);

            Destroy(gameObject);
            // Destroy waits for the end of the frame; a second fixed step in the same frame must
            // not destroy the boss again (that would stop the runner it has just set running).
            enabled = false;
        }

    }
}
