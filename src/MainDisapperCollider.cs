/*
 * Init caches each MeshRenderer material under the animated object's first child with a start
 * alpha, resets the _TintColor alpha to it, and enables the BoxCollider. A layer-12 entry at a
 * DisappearPoint disables the BoxCollider and starts Update fading every alpha toward zero, then
 * hides the animated object.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainDisapperCollider : ActionBaseCollider
{
	private const string NAME = "_TintColor";//材质透明通道字段

	private int mData;
	private bool mIsLerp;
	private Dictionary<Material,float> mMaterialDic = new Dictionary<Material, float>();

	//动画消失目前的效果是直接变透明隐藏在隐藏碰撞器
	private BoxCollider bc;

	public override void Init(PropType _pType, int _data = 0, string _baseData = "0", int _propSection = 0)
	{
		base.Init (_pType, _data, _baseData, _propSection);

		mIsLerp = false;
		SetCollider (true);
		InitMainSceneDisapper ();
		ResetMainDisapper ();

		//设置碰撞器
		bc = this.GetComponent<BoxCollider> ();
		bc.enabled = true;
	}
	
	
	private void InitMainSceneDisapper()
	{
		// Materials are cached only once, so when the prop is reused, Init only resets their
		// alphas.
		if(this.mMaterialDic.Count > 0)
		{
			return;
		}
		
		MeshRenderer[] allRes = ColliderAni.transform.GetChild(0).GetComponentsInChildren<MeshRenderer>();
		
		foreach(MeshRenderer res in allRes)
		{
			if(res.gameObject.name == "Quad")
			{
				//因为动画上暗门是彻底变黑的，所以需要排除暗门的原始的饱和度，并置成1.0
				mMaterialDic.Add (res.material, 1.0f);
			}else
			{
				//取一个起始值0.5
				mMaterialDic.Add (res.material, 0.5f);
			}
		}
	}
	
	private void ResetMainDisapper()
	{
		//还原到消失前的材质
		foreach(KeyValuePair<Material,float> item in mMaterialDic)
		{
			Color color = item.Key.GetColor (NAME);
			color.a = item.Value;
			item.Key.SetColor (NAME, color);
		}
	}


	private void Update()
	{
		if(mIsLerp && mMaterialDic.Count > 0)
		{
			foreach(KeyValuePair<Material,float> item in mMaterialDic)
			{
				Color color = item.Key.GetColor (NAME);
				// Each frame, alpha moves a deltaTime*4 fraction of the way to zero. At 60 fps,
				// 0.5 becomes about 0.467 after one frame.
				color.a = Mathf.Lerp (color.a, 0.0f, Time.deltaTime*4);
				item.Key.SetColor (NAME, color);

				// The first material to fall below 0.005 ends the fade for all of them. Because
				// Quad starts at 1.0, it can still be above zero when the object is hidden.
				if(color.a <= 0.005f)
				{
					mIsLerp = false;
					ColliderAni.transform.gameObject.SetActive(false);
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 12)
		{
			switch (type) 
			{
			case PropType.DisappearPoint:

				//开启消失
				bc.enabled = false;
				mIsLerp = true;

				break;
				
			default:
				break;
			}
		}
	}

}
