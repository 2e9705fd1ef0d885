/*
 * Trigger marker that reacts once: its first trigger entry disables its BoxCollider, and a
 * StartPoint marker then builds scene-point logic when the use mode is 1.
 */
using UnityEngine;

public class RoadPoint : MonoBehaviour
{
    private const string StartPointName = @"StartPoint";
    private const string EndPointName = @"EndPoint";

    void OnTriggerEnter(Collider other)
    {
        // Disabled before the checks below, so an object that fails them still uses up the
        // trigger.
        BoxCollider collider = transform.GetComponent<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = false;
        }

        if (other.gameObject.layer == 12 && transform.name.Equals(StartPointName) && SceneSectionManager.Instance.UseMode == 1)
        {
            SceneSectionManager.Instance.CreateLogic_ScenePoint();
        }
    }


}
