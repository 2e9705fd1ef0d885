/*
 * Tracks the character's hit points. Init reads the role's max HP from config, NotifyResetPhy
 * refills HP (with a pet bonus when the player owns pets), IsEnoughHp subtracts damage and PlusHp
 * heals up to the maximum. Update publishes both values to SEHGameData every frame.
 */
using UnityEngine;

public class SEHCharacterPhy : MonoBehaviour 
{
	#region 动态变量
	private int m_iHp;
	private int m_iTotalHp;

	private int mRoleId;

    private RCPlayerData pd;

	#endregion

	public int pHp
	{
		get{ return m_iHp; }
	}

	public int pTotalHp
	{
		get{ return m_iTotalHp; }
	}

	#region Public

	public void Init(int roleId)
	{
        pd = RCPlayerData.Instance;
		mRoleId = roleId;

		m_iTotalHp = ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].maxHp;
		m_iHp = m_iTotalHp;
	}

	void Update()
	{
		SEHGameData.Instance.RoleHp = m_iHp;
		SEHGameData.Instance.RoleMaxHp = m_iTotalHp;
	}

	public void NotifyResetPhy()
	{
        if (pd.PetNum.Count > 0)
        {
            // The bonus is the seventh '|'-separated field of the current pet's entry, and HP may
            // exceed the total; for example, 100 + 20 gives 120 until PlusHp clamps it.
            m_iHp = m_iTotalHp + int.Parse(pd.SPetSkillBuf[pd.CurPetid - 1].Split('|')[6]);
        }
        else
        {
            m_iHp = m_iTotalHp;
        }
    }

	public bool IsEnoughHp(int value)
	{
		bool mBool = true;

		// The sign of value is ignored; for example, HP 5 with value -8 becomes -3, is clamped to
		// 0, and the call returns false.
		m_iHp -= Mathf.Abs(value);
		if(m_iHp <= 0)
		{
			m_iHp = 0;
			mBool = false;
		}

		return mBool;
	}

	public void PlusHp(int value)
	{
		m_iHp += Mathf.Abs(value);
		if(m_iHp >= m_iTotalHp)
		{
			m_iHp = m_iTotalHp;
		}
	}

	#endregion
}
