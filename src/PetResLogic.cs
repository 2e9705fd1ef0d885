/*
 * Loads every asset under the pet prefab folder in Resources, records their distinct names in
 * pPetName and caches one object per name. CreatePet then instantiates a pet by name under a
 * parent and resets its local position, rotation and scale. Names not listed by LoadRes make
 * CreatePet return null.
 */
using UnityEngine;
using System.Collections.Generic;
using referrence;

public class PetResLogic : SingletonNoMono<PetResLogic>
{
	//存放加载的预制体

	//预键体路径
	private const string PATH = "Prefabs/Characters/Pet";
	private Dictionary<string, UnityEngine.Object> mDicPreLoad = new Dictionary<string, UnityEngine.Object>();

	public List<string> pPetName = new List<string>();

	public void LoadRes()
	{
		// Once more than one prefab is cached, later calls keep the existing list and cache.
		if (mDicPreLoad.Count > 1)
		{
			return;
		}
		pPetName.Clear();
		var temp = Resources.LoadAll(PATH);
		for (int i = 0, length = temp.Length; i < length; ++i)
		{
			if (!pPetName.Contains(temp[i].name))
			{
				pPetName.Add(temp[i].name);
			}
			// If several loaded objects share a name, the first one found is the one cached.
			if (!mDicPreLoad.ContainsKey(temp[i].name))
			{
				mDicPreLoad.Add(temp[i].name, temp[i]);
			}
		}
	}
	//判断数据是否已经存在
	private bool IsExistValue(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return false;
		}
		bool result = false;
		for (int i = 0, length = pPetName.Count; i < length; ++i)
		{
			if (pPetName[i].Equals(name))
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// 根据name加载资源,创建实例
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	public GameObject CreatePet(string name, Transform parent)
	{

		GameObject go = null;
		// Only names listed by LoadRes are created; null or empty names also return null.
		if (!IsExistValue(name))
		{
			return go;
		}
		UnityEngine.Object mOb = null;
		if (mDicPreLoad.TryGetValue(name, out mOb))
		{
			if (mOb != null)
			{
				go = UnityEngine.Object.Instantiate(mOb, parent) as GameObject;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localScale = Vector3.one;
			}
		}
		else
		{
			// A listed name with no cached object is loaded from the folder path and cached for
			// the next call.
			mOb = Resources.Load(PATH + "/" + name);
			if (mOb != null)
			{
				mDicPreLoad.Add(name, mOb);
				go = UnityEngine.Object.Instantiate(mOb, parent) as GameObject;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localScale = Vector3.one;
			}
		}

		return go;
	}
}
