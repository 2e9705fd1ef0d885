/*
 * Spawns named effects from Prefabs/Effects under this object and despawns each one after its own
 * delay. Create must run before PlayEffect so that mTransform is set. Effects are tracked by the
 * spawned object's name until their timer or Release returns them to GameSpawnManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICharacterEft : MonoBehaviour
{
	private const string PATH = "Prefabs/Effects/{0}";

	private Transform mTransform;

	private Dictionary<string, Transform> mDicEffect = new Dictionary<string, Transform>();

	public void Create()
	{
		mTransform = transform;
	}

    public void PlayEffect(string name, float hideTime)
    {
        Transform effect = GameSpawnManager.Instance.SpawnUI(name, string.Format(PATH, name), 1);
        if (effect == null)
        {
            Debug.LogError("Effect is null");
            return;
        }

        effect.transform.SetParent(mTransform);
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localRotation = Quaternion.identity;
        effect.transform.localScale = Vector3.one;

        // Dictionary.Add throws when an effect with the same spawned name is still tracked, so a
        // repeat play before the first hide depends on the spawner giving distinct names.
        mDicEffect.Add(effect.name, effect);

        HideEffect(effect.name, hideTime);
    }

	private void HideEffect(string name, float hideTime)
	{
		StartCoroutine(DealyHideEffect(name, hideTime));
	}

	private IEnumerator DealyHideEffect(string name, float hideTime)
	{
		yield return new WaitForSeconds(hideTime);

        // The key may already be gone after Release, and this check keeps the timer from
        // despawning the effect a second time.
        if (mDicEffect.ContainsKey(name))
		{
			GameSpawnManager.Instance.DespawnUI(mDicEffect[name]);
			mDicEffect.Remove(name);
		}
	}

	public void Release()
	{
		foreach (KeyValuePair<string, Transform> effect in mDicEffect)
		{
			// Release leaves running timers alone; once they fire, their ContainsKey check finds
			// nothing to despawn.
			GameSpawnManager.Instance.DespawnUI(effect.Value);
		}

		mDicEffect.Clear();
	}
}
