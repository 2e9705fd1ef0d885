using UnityEngine;

public class LookAtCameraYRotationOnly : MonoBehaviour {

	public Camera cameraToLookAt;
	
	void Update () {
		Vector3 v = cameraToLookAt.transform.position - transform.position;
		// Keeps only the vertical offset to the camera, so the target shares this object's height and only
		// yaw changes.
		v.x = v.z = 0.0f;
		v.y = cameraToLookAt.transform.position.y - transform.position.y;
		transform.LookAt( cameraToLookAt.transform.position - v ); 
	}
}
