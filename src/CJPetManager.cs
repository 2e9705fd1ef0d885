/*
 * Creates one pet model per prefab name that PetResLogic finds, keeps them keyed by name, and lets
 * callers show one model, hide all of them, play an animation or start an effect on whichever are
 * visible. Update also runs a small idle cycle driven by how many panels UIManager lists as open.
 * With exactly two open, it waits 4.5 seconds, plays an idle clip on the visible pets, holds for 2
 * seconds and starts over. Init must run before the other calls, and Release empties the set so
 * Init can fill it again.
 */
using UnityEngine;
using System.Collections.Generic;
using referrence;

/// <summary>
/// this class only manage the character pet.
/// </summary>
public class CJPetManager : MonoBehaviour
{
	/// <summary>
	/// States of the idle cycle; every change made through SetStatue resets the shared timer.
	/// </summary>
	enum EAniSwith
	{
		Reset,
		Begin,
		Display
	}
	private EAniSwith mEAniSwith;
	private float mAniSwitchTimer = 0f;
	/// <summary>
	/// Counts Display entries so the idle clips alternate; it wraps back to 0 once it reaches 2.
	/// </summary>
	private int mSwithCount = 0;

	private Dictionary<string, UIPetModel> mDicPet = new Dictionary<string, UIPetModel>();
	private List<UIBoxBase> mListPanel = new List<UIBoxBase>();
	/// <summary>
	/// 初始化成长模块，创建宠物
	/// </summary>
	public void Init()
	{
		SingletonNoMono<PetResLogic>.Instance.LoadRes();
		var petList = SingletonNoMono<PetResLogic>.Instance.pPetName;
		string petName;
		GameObject go = null;
		// Names come deduplicated from LoadRes, so Add below meets no repeated key within one Init
		// on an empty dictionary; a pet that fails to instantiate is skipped.
		for (int i = 0, length = petList.Count; i < length; ++i)
		{
			petName = petList[i];
			go = SingletonNoMono<PetResLogic>.Instance.CreatePet(petName, transform);
			if (go != null)
			{
				var comp = go.GetComponent<UIPetModel>();
				if (comp == null)
				{
					comp = go.AddComponent<UIPetModel>();
				}
				comp.Init(petName);
				mDicPet.Add(petName, comp);
			}
		}
	}


	/// <summary>
	/// 特定展示模型，用name界定
	/// </summary>
	/// <param name="name"></param>
	public void ActiveSpecificModel(string name)
	{
		foreach (var item in mDicPet)
		{
			// Only the matching model is shown and recorded as the current pet name; every other
			// model is hidden, so an unknown name hides them all.
			if (item.Value.pPetName.Equals(name))
			{
				SingletonNoMono<SEHComponent>.Instance.pCurPetName = name;
				item.Value.Show();
			}
			else
			{
				item.Value.Hide();
			}
		}
	}

	/// <summary>
	/// 隐藏模型
	/// </summary>
	public void HideAllModel()
	{
		foreach (var item in mDicPet)
		{
			item.Value.Hide();
		}
	}

	/// <summary>
	/// 播放动过，aniName
	/// </summary>
	/// <param name="aniName"></param>
	public void DisplayPetAni(string aniName)
	{
		foreach (var item in mDicPet)
		{
			if (item.Value.pIsShow == true)
			{
				item.Value.DisplayPetAni(aniName);
			}
		}
	}
	/// <summary>
	/// 展示成长模块开场动画
	/// </summary>
	/// <returns></returns>
	public bool ActiveStartEft()
	{
		bool result = false;
		foreach (var item in mDicPet)
		{
			if (item.Value.pIsShow == true)
			{
				item.Value.DisplayEft();
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// 释放
	/// </summary>
	public void Release()
	{
		foreach (var item in mDicPet)
		{
			item.Value.Release();
		}
		mDicPet.Clear();

	}

	
	private void Update()
	{
		mListPanel = UIManager.Instance.pNormalList;
		//界面处于打开状态
		if (mListPanel.Count >= 3)
		{
			// Three or more open panels cancel the cycle.
			SetStatue(EAniSwith.Reset);
		}
		else if (mListPanel.Count == 2 && mEAniSwith != EAniSwith.Display)
		{
			// Exactly two open panels start the cycle, except while a clip is on display.
			// SetStatue ignores the repeated Begin each frame, so the timer keeps running. With
			// fewer than two panels the state is left as it is.
			SetStatue(EAniSwith.Begin);
		}

		if (mEAniSwith == EAniSwith.Begin)
		{
			mAniSwitchTimer += Time.deltaTime;
			if (mAniSwitchTimer >= 4.5f)
			{
				SetStatue(EAniSwith.Display);
			}
		}
		else if (mEAniSwith == EAniSwith.Display)
		{
			mAniSwitchTimer += Time.deltaTime;
			if (mAniSwitchTimer >= 2)
			{
				SetStatue(EAniSwith.Reset);
			}
		}
	}

	void SetStatue(EAniSwith type)
	{
		// Returning on an unchanged state keeps the timer from being reset every frame.
		if (mEAniSwith == type)
		{
			return;
		}

		mAniSwitchTimer = 0f;
		mEAniSwith = type;
		switch (type)
		{
			case EAniSwith.Reset:
				break;
			case EAniSwith.Begin:
				break;
			case EAniSwith.Display:
			{
				if (mSwithCount >= 2)
				{
					mSwithCount = 0;
				}
				// Example: count 0 plays Idle1 and becomes 1, count 1 plays Idle2 and becomes 2,
				// and 2 wraps to 0 on the next Display, playing Idle1 again.
				string mCurrentStr = mSwithCount == 0 ? "Idle1" : "Idle2";
				DisplayPetAni(mCurrentStr);
				mSwithCount++;
				break;
			}
				
			default:
				break;
		}
	}
}
