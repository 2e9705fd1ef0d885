/*
 * Builds a shadow for a role from the Shadow_Main prefab. A downward-looking orthographic camera
 * renders into a RenderTexture, and a flattened mesh shows that texture through its material.
 * InitShadow parents the instance under the given transform and picks one of two fixed layouts,
 * main or second role; that choice also selects the texture and material assets by name. Release
 * destroys the instance and the texture copy and clears every reference.
 */
using UnityEngine;

public class RCMainShadow
{
	private Transform mTransform;
	public Transform pTransform
	{
		get{ return mTransform; }
	}

	private Transform mShadowTrans;
	public Transform pShadowTrans
	{
		get { return mShadowTrans; }
	}

    public Transform mShadowCameraTrans;
    public Transform pShadowCameraTrans
    {
        get { return mShadowCameraTrans; }
    }

    private Camera mShadownCamera;
    private MeshRenderer mShadowMesh;
    private RenderTexture mShadowTexture;

	#region Unity API

	/// <summary>
	/// Returns false only when the prefab can't be loaded; a missing texture or material asset
	/// still returns true and leaves the camera or mesh without it.
	/// </summary>
	public bool InitShadow(Transform parent, bool isMainRole)
	{
		bool isSuccess = false;

		Object shadowObj = Resources.Load("Prefabs/MSHero/Shadow_Main");
		if (shadowObj != null)
		{
			GameObject shadowGo = Object.Instantiate(shadowObj) as GameObject;

			mTransform = shadowGo.transform;
			mTransform.SetParent(parent);
			mTransform.localPosition = Vector3.zero;
			mTransform.localRotation = Quaternion.identity;
			mTransform.localScale = Vector3.one;

			mShadowTrans = mTransform.FindChild("ShadowObj_Main");
			mShadowMesh = mShadowTrans.GetComponent<MeshRenderer>();
            mShadowCameraTrans = mTransform.FindChild("ShadowCamera2");
            mShadownCamera = mShadowCameraTrans.GetComponent<Camera>();

            string key = string.Empty;

			if (isMainRole)
			{
				key = "MainRole";

				mShadowTrans.localPosition = new Vector3(0.17f, 0, 0.52f);
				mShadowTrans.localEulerAngles = new Vector3(0, 180, 0);
				// A Y scale of 0 flattens the shadow mesh into a plane at the parent's height.
				mShadowTrans.localScale = new Vector3(2, 0, 2);

				mShadowCameraTrans.localPosition = new Vector3(0.049f, 3.65f, 0.135f);
				// Pitch 90 aims the camera straight down. orthographicSize 1 covers 2 units of
				// height, against 0.6 (1.2 units) for the second role.
				mShadowCameraTrans.localEulerAngles = new Vector3(90, 0, 0);
                mShadownCamera.orthographicSize = 1f;
            }
            else
			{
				key = "SecondRole";

				mShadowTrans.localPosition = new Vector3(0.08f, 0, -0.08f);
				mShadowTrans.localEulerAngles = new Vector3(0, 180, 0);
				mShadowTrans.localScale = new Vector3(1, 0, 1);

                mShadowCameraTrans.localPosition = new Vector3(-0.08f, 3.45f, -0.46f);
                mShadowCameraTrans.localEulerAngles = new Vector3(90, 0, 0);
                mShadownCamera.orthographicSize = 0.6f;
            }

			// Asset names come from the key, e.g. MainSceneShadow/TTMShadowMainRole for the
			// texture and MainSceneShadow/TTMShadowMainRolem for its material.
			Object renderTextureObj = Resources.Load("MainSceneShadow/TTMShadow" + key);
			if (renderTextureObj != null)
			{
				// The texture is instantiated so each shadow renders into its own copy; Release
				// destroys that copy.
				RenderTexture renderTexture = Object.Instantiate(renderTextureObj) as RenderTexture;
                mShadownCamera.targetTexture = renderTexture;
                mShadowTexture = renderTexture;
			}

			Object materialObj = Resources.Load("MainSceneShadow/TTMShadow" + key + "m");
			if (materialObj != null)
			{
				Material material = Object.Instantiate(materialObj) as Material;
				// The material samples whatever the camera targets, which stays unset when the
				// texture asset was missing.
				material.mainTexture = mShadownCamera.targetTexture;
				mShadowMesh.material = material;
			}

			return true;
		}

        return isSuccess;
    }

	public void Release()
	{
		// Needs a successful InitShadow first, because mTransform is used here without a check.
		Object.Destroy(mTransform.gameObject);
		if (mShadowTexture != null)
		{
			Object.Destroy(mShadowTexture);
			mShadowTexture = null;
		}

		mTransform = null;
		mShadowTrans = null;
        mShadowCameraTrans = null;
		mShadownCamera = null;
		mShadowMesh = null;
	}

	#endregion
}
