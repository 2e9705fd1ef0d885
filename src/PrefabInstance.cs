/*
 * Holds one prefab reference on a GameObject, also active in edit mode.
 */
using UnityEngine;


[ExecuteInEditMode]
public class PrefabInstance:MonoBehaviour {
 public GameObject prefab;
}
