/*
 * When a collider on layer 12 enters, asks RCGuideManager to display the boss shield guide, then
 * destroys itself.
 */
using UnityEngine;

public class SEHBossGuideShieldTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
        if (other.transform.gameObject.layer == 12)
        {
            SingletonNoMono<RCGuideManager>.Instance.DisplayBossShield();
            Destroy(gameObject);

            //显示boss护盾提示
        }
	}
    

}
