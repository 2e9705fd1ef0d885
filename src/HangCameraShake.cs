/*
 * Holds references to two CameraShake components, named for Y and X.
 */
using UnityEngine;

public class HangCameraShake : MonoBehaviour 
{
	public CameraShake pCameraShakeY;
	public CameraShake pCameraShakeX;
}
