/*
 * On start, draws one random value from the section manager's random prop group and maximum, and
 * passes it to every BaseCollider under the Collider child.
 */
using UnityEngine;

public class AniRandom : AniBase {
	public override void StartAni ()
	{
		base.StartAni ();

		int _data = RandomHelper.GetRandomBinary (SceneSectionManager.Instance.RandomPropGroup, SceneSectionManager.Instance.RandomPropMax);
		BaseCollider[] pri = transform.GetChild (0).Find ("Collider").GetComponentsInChildren<BaseCollider> ();
		if (pri != null && pri.Length > 0) {
			foreach (var item in pri) {
				item.SetTypeData (_data);
			}
		}
	}
}
