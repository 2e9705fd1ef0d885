/*
 * Hides its own GameObject on its first frame.
 */
using UnityEngine;

public class SEHEffectBase : MonoBehaviour
{
    private void Start()
    {
        base.gameObject.SetActive(false);
    }

    private void Update()
    {
    }
}
