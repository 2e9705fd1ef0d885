/*
 * Binds a shadow camera at construction. The camera's output is redirected to a square texture
 * with a 16-bit depth buffer, and a RenderShadowBehaviour added to the camera receives this
 * instance so it can call OnPostRender.
 */
using UnityEngine;

/// <summary>
/// 实时阴影：阴影摄像机渲染到一张 RenderTexture，每次渲染完成后（RenderShadowBehaviour.OnPostRender）
/// 把这张贴图交给接收阴影的材质
/// </summary>
public class RenderShadow
{
	private const string ShadowTexName = "_ShadowTex";

	private Camera mCamera;
	private RenderTexture mShadowTexture;
	private Material mReceiverMat;

	public RenderShadow(Camera shadowCamera, Material receiverMat, int size)
	{
		mCamera = shadowCamera;
		mReceiverMat = receiverMat;
		mShadowTexture = new RenderTexture(size, size, 16);
		mCamera.targetTexture = mShadowTexture;
		mCamera.gameObject.AddComponent<RenderShadowBehaviour>().SetRenderShadow(this);
	}

	public void OnPostRender()
	{
		// Runs on every callback and assigns the same texture each time. mShadowTexture never
		// changes after construction.
		mReceiverMat.SetTexture(ShadowTexName, mShadowTexture);
	}
}
