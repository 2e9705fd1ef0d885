/*
 * Deletes all UI panels the first time a collider on layer 12 enters this trigger after each
 * enable.
 */
using UnityEngine;

public class UIToStartReleaseTrigger : MonoBehaviour 
{
    bool mIsUse;

    void OnEnable()
    {
        mIsUse = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!mIsUse && other.gameObject.layer == 12)
        {
            mIsUse = true;
            SingletonNoMono<RCUILogic>.Instance.DeleteAllUIPanel();
        }
    }
}
