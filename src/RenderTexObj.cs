/*
 * Sets up a camera for rendering models into the UI and owns its square RenderTexture with 24-bit
 * depth. pCameraOrthographicSize passes straight to the camera, so changing it zooms the model.
 */
using UnityEngine;

/// <summary>
/// RenderIdleUnit 的正交渲染摄像机和它输出的 RenderTexture
/// </summary>
public class RenderTexObj
{
	private Camera mCamera;
	private RenderTexture mTexture;

	public RenderTexObj(Camera camera, int size)
	{
		mCamera = camera;
		mCamera.orthographic = true;
		mCamera.clearFlags = CameraClearFlags.SolidColor;
		// Alpha 0 lets the UI behind the raw image show around the model.
		mCamera.backgroundColor = new Color(0f, 0f, 0f, 0f);
		mTexture = new RenderTexture(size, size, 24);
		mCamera.targetTexture = mTexture;
	}

	public RenderTexture pTexture { get { return mTexture; } }

	public float pCameraOrthographicSize
	{
		get { return mCamera.orthographicSize; }
		set { mCamera.orthographicSize = value; }
	}

	public void Release()
	{
		// The camera is detached before the texture is released, so it no longer draws into it.
		// Release frees the GPU memory, but the RenderTexture object remains.
		mCamera.targetTexture = null;
		mTexture.Release();
	}
}
