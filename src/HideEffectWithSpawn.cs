/*
 * Returns a pooled effect to GameSpawnManager once it has been active for hideTime seconds, and
 * optionally detaches it from its parent; OnEnable resets the timer so each reuse from the pool
 * starts a fresh countdown.
 */
using UnityEngine;

public class HideEffectWithSpawn : MonoBehaviour
{
    public float hideTime = 1f;

    private float m_fCurHideTime;

    public bool isOutParent;

    private void OnEnable()
    {
        m_fCurHideTime = 0;
    }

    void Update()
    {
        if (gameObject.activeSelf)
        {
            m_fCurHideTime += Time.deltaTime;

            if (m_fCurHideTime >= hideTime)
            {
                m_fCurHideTime = 0;

                if (GameSpawnManager.Instance != null)
                {
                    GameSpawnManager.Instance.DespawnEffect(gameObject);
                }
                if (isOutParent)
                {
                    transform.parent = null;
                }
            }
        }
    }
}
