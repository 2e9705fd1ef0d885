/*
 * Manages the character's visual effects. Tracked effects held in fields are created through
 * SEHEffectManage, parented under the character with an identity local transform, and returned
 * through DespawnEffet, which nulls the field. One-shot effects are created but not stored. Most
 * Active*Eft(bool) methods create the effect when the field is empty and recycle it on false, so a
 * false call with none present creates one and recycles it at once. Update blinks the skin
 * renderers through a "_Alpha" material float while blinking is on, and keeps an active jump
 * effect level with the ground below the character.
 */
using UnityEngine;
using System.Collections.Generic;

public class SEHCharacterEft : MonoBehaviour 
{
	#region 动态变量
	private Transform mTrans;

	private bool mIsAlpha;

	/// <summary>
	/// Frame counter driving the blink cycle; it is reset to 0 by ActiveAlpha and at the end of
	/// each cycle.
	/// </summary>
	private int m_iCurInvincible;
	
	/// <summary>
	/// Local positions for the run effects, applied only when an effect is newly created.
	/// </summary>
	private Vector3 mPosLRun;
	private Vector3 mPosRRun;

	private GameObject mObjDownEft;
	private GameObject mObjJumpEft;
	private GameObject mObjSpeedUpEft;
	private GameObject mObjShieldEft;
	private GameObject mObjGuideShieldEft;
	private GameObject mObjMagnetEft;
	private GameObject mObjChargeEft;
	private GameObject mObjDoubleJumpEft;

	private GameObject mObjLRunEft;
	private GameObject mObjRRunEft;
	private GameObject mObjDropEft;

	/// <summary>
	/// Renderers whose material "_Alpha" is set; rebuilt by NotifyGetSkin and extended by
	/// NotifyAddSkin.
	/// </summary>
	private List<Renderer> mListSkinMesh = new List<Renderer>();
	#endregion

	void Awake()
	{
		mTrans = transform;
		// Fills the renderer list before any SetAlpha call.
		NotifyGetSkin();
	}

	/// <summary>
	/// 当切换皮肤的时候需要调用一次
	/// </summary>
	public void NotifyGetSkin()
	{
		mListSkinMesh.Clear();
		// Replaces the whole list, so renderers added through NotifyAddSkin are dropped on a skin
		// change.
		mListSkinMesh.AddRange(mTrans.GetChild(0).GetChild(0).GetComponentsInChildren<Renderer>());
	}
	/// <summary>
	/// 额外附加的渲染器
	/// </summary>
	/// <param name="renderer"></param>
	public void NotifyAddSkin(Renderer renderer)
	{
		if(renderer != null)
		{
			mListSkinMesh.Add(renderer);
		}
	}

	void Update()
	{
		if(mIsAlpha == true)
		{
			// This gives a 14-frame cycle: counts 1–6 hide the mesh and counts 7–14 show it, and
			// the counter returns to 0 at 14. The blink rate therefore depends on frame rate.
			m_iCurInvincible ++;
			if(m_iCurInvincible < 7)
			{
				SetAlpha(0f);
			}
			else
			{
				SetAlpha(1f);
			}
			
			if(m_iCurInvincible >= 14)
			{
				m_iCurInvincible = 0;
			}
		}

		RaycastHit hit;
		if(mObjJumpEft != null && mObjJumpEft.activeSelf == true)
		{
			// A downward ray of 5 units on layer 13 sets only the effect's y, so it rests on the
			// ground while x and z follow the character.
			if(Physics.Raycast(mTrans.position, mTrans.up * -1f, out hit, 5f, 1 << 13))
			{
				Vector3 mTmp = mObjJumpEft.transform.position;

				mTmp.y = hit.point.y;
				mObjJumpEft.transform.position = mTmp;
			}
		}
	}

	#region Private
	private void CommonGetEft( ref GameObject go, string def)
	{
		// If creation fails the field stays null, and the caller must handle that.
		go = SEHEffectManage.Instance.CreateEffect(def.ToString());
		if(go != null)
		{
			go.transform.SetParent(mTrans);
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
		}
	}
	private void CommonRecycleEft(ref GameObject go)
	{
		if(go != null)
		{
			SEHEffectManage.Instance.DespawnEffet(go.transform);
			// The ref parameter clears the caller's field, so the next Active call spawns a fresh
			// effect.
			go = null;
		}
	}
	#endregion

	#region Public
	/// <summary>
	/// 设置是否激活跳跃特效
	/// </summary>
	public void ActiveJumpEft(bool value)
	{
		// An active drop effect is recycled before the jump effect is created.
		if(mObjJumpEft == null)
		{
			if(mObjDropEft != null && mObjDropEft.activeSelf == true)
			{
				CommonRecycleEft(ref mObjDropEft);
			}

			CommonGetEft(ref mObjJumpEft, "EScene_02_040_Up");
		}

		// A true call with the effect already present leaves it unchanged.
		if(value == false)
		{
			CommonRecycleEft(ref mObjJumpEft);
		}
	}
	/// <summary>
	/// 设置是否激活降落多重跳跃特效
	/// </summary>
	/// <param name="value">If set to <c>true</c> value.</param>
	public void ActiveDownEft(bool value)
	{
		if(mObjDownEft == null)
		{
			CommonGetEft(ref mObjDownEft, "EScene_02_041");
		}

		if(value == false)
		{
			CommonRecycleEft(ref mObjDownEft);
		}
	}
	/// <summary>
	/// 设置是否激活下降特效
	/// </summary>
	/// <param name="value">If set to <c>true</c> value.</param>
	public void ActiveDropEft(bool value)
	{
		// Each call replays the effect; the previous one is recycled first.
		if(mObjDropEft != null && mObjDropEft.activeSelf == true)
		{
			CommonRecycleEft(ref mObjDropEft);
		}

		if(value == true)
		{
			CommonGetEft(ref mObjDropEft, "EScene_02_040");
		}
	}
	/// <summary>
	/// 碰撞特效
	/// </summary>
	/// <param name="tag">Tag.</param>
	public void ActiveCrashEft(string tag)
	{
		GameObject mObj = null;
		// The name is built from the tag, and the effect is not stored, so this class cannot
		// recycle it.
		CommonGetEft(ref mObj, "Escene_01_009_" + tag);
	}
	/// <summary>
	/// 请求使用引导无敌
	/// </summary>
	/// <param name="value">If set to <c>true</c> value.</param>
	public void ActiveGuideInvincible(bool value)
	{
		if(mObjGuideShieldEft == null)
		{
			CommonGetEft(ref mObjGuideShieldEft, "EScene_01_034_1");
		}

		if(value == false)
		{
			CommonRecycleEft(ref mObjGuideShieldEft);
		}
	}
	/// <summary>
	/// 防护盾
	/// </summary>
	/// <param name="value"></param>
	public void ActiveShieldEft(bool value)
	{
		if(mObjShieldEft == null)
		{
			CommonGetEft(ref mObjShieldEft, "EScene_01_034");
		}

		if(value == false)
		{
			CommonRecycleEft(ref mObjShieldEft);
		}
	}
	/// <summary>
	/// 设置是否激活透明特效
	/// </summary>
	/// <param name="value">If set to <c>true</c> value.</param>
	public void ActiveAlpha(bool value)
	{
		mIsAlpha = value;
		// Restarts the blink cycle and applies the first alpha at once, rather than on the next
		// Update.
		m_iCurInvincible = 0;

		if(value == true)
		{
			SetAlpha(0f);
		}
		else
		{
			SetAlpha(1f);
		}
	}

	private void SetAlpha(float value)
	{
		for(int i = 0, imax = mListSkinMesh.Count; i < imax; ++i)
		{
			// Renderer.material gives each renderer its own material instance, so every renderer
			// is set one by one.
			mListSkinMesh[i].material.SetFloat("_Alpha", value);
		}
	}
	/// <summary>
	/// 设置是否激活加速特效
	/// </summary>
	/// <param name="value">If set to <c>true</c> value.</param>
	public void ActiveSpeedUpEft(bool value)
	{
		if(mObjSpeedUpEft == null)
		{
			CommonGetEft(ref mObjSpeedUpEft, "EScene_01_002");
		}

		if(value == false)
		{
			CommonRecycleEft(ref mObjSpeedUpEft);
		}
	}
	/// <summary>
	/// 吸金币
	/// </summary>
	public void ActiveMagnetEft(bool value)
	{
		if(mObjMagnetEft == null)
		{
			CommonGetEft(ref mObjMagnetEft, "EScene_01_033");
		}

		if(value == false)
		{
			CommonRecycleEft(ref mObjMagnetEft);
		}
	}
	/// <summary>
	/// 蓄力特效
	/// </summary>
	public void ActiveChargeEft(bool value)
	{
		if(mObjChargeEft == null)
		{
			CommonGetEft(ref mObjChargeEft, "EScene_01_040");
		}

		if(value == false)
		{
			CommonRecycleEft(ref mObjChargeEft);
		}
	}
	/// <summary>
	/// 二段跳光环
	/// </summary>
	public void ActiveDoubleJumpEft(bool value)
	{
		if(mObjDoubleJumpEft == null)
		{
			CommonGetEft(ref mObjDoubleJumpEft, "EScene_01_035");
		}
        if (value == false)
		{
			CommonRecycleEft(ref mObjDoubleJumpEft);
		}
	}
	/// <summary>
	/// 受到伤害掉血特效
	/// </summary>
	public void PlayerHitEff()
	{
		GameObject mObj = null;
		CommonGetEft(ref mObj, "EScene_01_030");
	}
	/// <summary>
	/// 创建障碍爆炸特效
	/// </summary>
	public void CreateObstacleBombEff()
	{
		GameObject mObj = null;
		CommonGetEft(ref mObj, "Escene_02_017");
	}
	/// <summary>
	/// 吃到金币特效
	/// </summary>
	public void EatCoinEff()
	{
		GameObject mObj = null;
		CommonGetEft(ref mObj, "EScene_01_001");
	}
	/// <summary>
	/// 吃大金币特效
	/// </summary>
	public void EatBigCoinEff()
	{	
	}
    /// <summary>
    /// 角色获得机器人币特效
    /// </summary>
    public void RoleGetRobotCoinEff()
    {
        GameObject mObj = null;
        CommonGetEft(ref mObj, "Escene_01_021");
	}
	/// <summary>
	/// 设置左右保存新的坐标
	/// </summary>
	public void ActiveRunEftPos(bool isLeft, Vector3 pos)
	{
		if(isLeft == true)
		{
			// Only the stored value changes; an effect that already exists keeps its position
			// until it is recycled and created again.
			mPosLRun = pos;
		}
		else
		{
			mPosRRun = pos;
		}
	}
	/// <summary>
	/// 是否激活跑步特效
	/// </summary>
	/// <param name="visbile"></param>
	public void ActiveRunEft(bool isLeft, bool visbile)
	{
		if(isLeft == true)
		{
			ActiveLRunEft(visbile);
		}
		else
		{
			ActiveRRunEft(visbile);
		}
	}
	
	private void ActiveLRunEft(bool value)
	{
		if(mObjLRunEft == null)
		{
			CommonGetEft(ref mObjLRunEft, "ES_jiaoyin_test");
			// The stored position is applied once, at creation.
			mObjLRunEft.transform.localPosition = mPosLRun;
		}

		if(value == true)
		{
			// An already active effect is switched off and on to restart it; a newly created one
			// is left as spawned.
			if(mObjLRunEft.activeSelf == true)
			{
				mObjLRunEft.SetActive(false);
				mObjLRunEft.SetActive(true);
			}
		}
		else
		{
			CommonRecycleEft(ref mObjLRunEft);
		}
	}

	private void ActiveRRunEft(bool value)
	{
		if(mObjRRunEft == null)
		{
			CommonGetEft(ref mObjRRunEft, "ES_jiaoyin_test");
			mObjRRunEft.transform.localPosition = mPosRRun;
		}

		if(value == true)
		{
			if(mObjRRunEft.activeSelf == true)
			{
				mObjRRunEft.SetActive(false);
				mObjRRunEft.SetActive(true);
			}
		}
		else
		{
			CommonRecycleEft(ref mObjRRunEft);
		}
	}
	/// <summary>
	/// 开启主角独特技能
	/// </summary>
	public void ActiveUniqueSkill()
	{
		string fName = "Common_Bullet";
		// Spawned through GameSpawnManager rather than SEHEffectManage, it is not parented here
		// and is only placed at the character's position.
		Transform fTran = GameSpawnManager.Instance.SpawnEffect(fName, "Prefabs/GameScene/Prop/" + fName);

		if(fTran == null)
		{
			return;
		}

		fTran.position = mTrans.transform.position;
		fTran.localRotation = Quaternion.identity;
		fTran.localScale = Vector3.one;
	}
	#endregion
}
