/*
 * Kills both the monster two levels up and the player when a collider on layer 12 enters or stays
 * in this trigger, unless the monster is already dead. Without that monster component it does
 * nothing.
 */
using UnityEngine;

public class SimpleFrontSideTrigger : MonoBehaviour
{
    private SimpleMonsterBase mSimple;

    void Awake()
    {
        mSimple = transform.parent.parent.GetComponent<SimpleMonsterBase>();
    }

    void OnTriggerEnter(Collider other)
    {
        CommonDie(other);
    }

    void OnTriggerStay(Collider other)
    {
        CommonDie(other);
    }

    private void CommonDie(Collider other)
    {
        if (mSimple == null)
            return;

        if (!mSimple.IsSimpleDie() && other.transform.gameObject.layer == 12)
        {
            mSimple.Die();
            SEHCharacterManager.Instance.pPlayer.Die(SEHRunner.EDieEventType.Normal);
        }
    }
}
