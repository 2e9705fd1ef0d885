using UnityEngine;

public class LookAtCameraYRotationOnly : MonoBehaviour {

	public Camera cameraToLookAt;
	
	void Update () {
		Vector3 v = cameraToLookAt.transform.position - transform.position;
		// Keeps only a vertical offset of 90, so the target shares this object's height and only
		// yaw changes.
		v.x = v.z = 0.0f;
		v.y = 90;
		transform.LookAt( cameraToLookAt.transform.position - v ); 
	}
}
