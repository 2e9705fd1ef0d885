/*
 * When a collider on layer 12 enters, removes itself after asking the RCGuideManager singleton for
 * the hint picked by m_iType: 0 shows nothing, 1 calls DisplayBossUp, 2 calls DisplayBossAim.
 */
using UnityEngine;

public class SEHBossGuideTrigger : MonoBehaviour {

    public int m_iType;

	void Awake()
	{

	}

	void OnTriggerEnter(Collider other)
	{
        if (other.transform.gameObject.layer == 12)
        {
            switch (m_iType)
            {
                case 0:
                {
                    //消除
                    Destroy(gameObject);
                }
                break;
                case 1:
                {
                    //消除
                    SingletonNoMono<RCGuideManager>.Instance.DisplayBossUp();
                    Destroy(gameObject);
                }
                    break;
                case 2:
                {
                    //消除
                    SingletonNoMono<RCGuideManager>.Instance.DisplayBossAim();

                    Destroy(gameObject);
                }
                    break;
                // Any other m_iType keeps the object alive, so it reacts again to every later
                // entry.
                default:

                    break;
            }
            
        }
	}

	void Update()
	{

	}
}
