/*
 * Each unit builds its own root holding an Idle parent and a camera. It hands that camera to
 * RenderTexObj for a 512-pixel texture and binds the texture to the raw image when the unit is
 * constructed. ClearIdles removes earlier models and places the camera. The Add methods load a
 * prefab from Resources and parent it under Idle. ReleaseSourse is the only place that frees the
 * texture and destroys the root.
 */
using UnityEngine;

/// <summary>
/// Shows a 3D model (role, pet or egg) in a UIRawImage: the model stands under its own node far
/// from the scene, and an orthographic camera in front of it renders into the raw image's texture.
/// </summary>
public class RenderIdleUnit
{
	private const string ROLE_PATH = "Prefabs/Characters/{0}_UI";
	private const string PET_PATH = "Prefabs/Characters/Pet/{0}";
	private const string EGG_PATH = "Prefabs/Characters/Egg/{0}";
	private const int TEXTURE_SIZE = 512;

	//每个单元放在远离场景且互不相见的位置
	private static int sUnitCount = 0;

	private UIRawImage mRawImage;
	private GameObject mRoot;
	private Transform mIdleParent;
	private Transform mCameraTrans;
	private string mIdleName = string.Empty;

	//当前显示的模型
	public Transform pIdleTrans;

	public RenderTexObj pRenderTexObj;

	public RenderIdleUnit(UIRawImage rawImage)
	{
		mRawImage = rawImage;
		sUnitCount++;
		mRoot = new GameObject("RenderIdleUnit" + sUnitCount);
		// sUnitCount only increases here, so each unit gets its own slot: the first root sits at y
		// -1000 and the third at y -3000.
		mRoot.transform.position = new Vector3(0f, -1000f * sUnitCount, 0f);

		mIdleParent = new GameObject("Idle").transform;
		mIdleParent.SetParent(mRoot.transform, false);

		GameObject camObj = new GameObject("Camera");
		mCameraTrans = camObj.transform;
		mCameraTrans.SetParent(mRoot.transform, false);
		// RenderTexObj makes this camera orthographic with a fully transparent clear colour, so
		// only the model appears in the raw image.
		pRenderTexObj = new RenderTexObj(camObj.AddComponent<Camera>(), TEXTURE_SIZE);
		mRawImage.SetTexture(pRenderTexObj.pTexture);
	}

	/// <summary>
	/// 移除已显示的模型，摄像机放在模型节点前 cameraZ 处
	/// </summary>
	public void ClearIdles(float cameraZ)
	{
		// Destroy is deferred to the end of the frame, so childCount does not shrink while this
		// loop runs. Going backwards is safe either way.
		for (int i = mIdleParent.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(mIdleParent.GetChild(i).gameObject);
		}
		pIdleTrans = null;
		mIdleName = string.Empty;
		// The camera keeps local x and y at 0 and has identity rotation, so it looks along +z. A
		// negative cameraZ therefore places it in front of models near local z 0.
		mCameraTrans.localPosition = new Vector3(0f, 0f, cameraZ);
	}

	public Animator AddIdle(int roleId, Vector3 pos)
	{
		// Role prefabs use the _UI path. For example, roleId 1101 loads
		// Prefabs/Characters/1101_UI, and "1101" becomes the idle name.
		return AddModel(string.Format(ROLE_PATH, roleId), pos, roleId.ToString());
	}

	public Animator AddPetIdle(string petName, Vector3 pos)
	{
		return AddModel(string.Format(PET_PATH, petName), pos, petName);
	}

	public Animator AddEggIdle(string eggName, Vector3 pos)
	{
		return AddModel(string.Format(EGG_PATH, eggName), pos, eggName);
	}

	/// <summary>
	/// Holds the name from the last successful AddModel. It is empty before any add and after
	/// ClearIdles.
	/// </summary>
	public string GetIdleName()
	{
		return mIdleName;
	}

	public void ShowHideRenderIdle(bool show)
	{
		// Deactivating the root also stops its camera from rendering, so hiding does more than
		// hide the raw image.
		mRoot.SetActive(show);
		if (show)
		{
			mRawImage.Show();
		}
		else
		{
			mRawImage.Hide();
		}
	}

	/// <summary>
	/// 销毁模型和摄像机，释放贴图
	/// </summary>
	public void ReleaseSourse()
	{
		// The camera is unhooked and the texture freed before the raw image drops it. Destroying
		// the root then removes the camera and any models.
		pRenderTexObj.Release();
		mRawImage.SetTexture(null);
		Object.Destroy(mRoot);
		pIdleTrans = null;
	}

	/// <summary>
	/// A failed load logs the error and returns null, leaving pIdleTrans and the idle name as they
	/// were. This method does not remove earlier models, so two adds without ClearIdles show both,
	/// and pIdleTrans refers to the newer one.
	/// </summary>
	private Animator AddModel(string path, Vector3 pos, string idleName)
	{
		Object prefab = Resources.Load(path);
		if (prefab == null)
		{
			Logger.Error("Missing Object " + path);
			return null;
		}
		// SetParent with worldPositionStays false makes pos a local offset under Idle, relative to
		// this unit's distant root.
		GameObject go = Object.Instantiate(prefab) as GameObject;
		pIdleTrans = go.transform;
		pIdleTrans.SetParent(mIdleParent, false);
		pIdleTrans.localPosition = pos;
		pIdleTrans.localRotation = Quaternion.identity;
		mIdleName = idleName;
		// Returns only the first Animator found in the instance, or null if the prefab has none.
		return go.GetComponentInChildren<Animator>();
	}
}
