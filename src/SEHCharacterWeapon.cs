/*
 * Tracks the weapon model attached to a character, returns it to SEHWeaponManager when the
 * component is disabled, and derives a damage value from the weapon's configuration row.
 */
using UnityEngine;

public class SEHCharacterWeapon : MonoBehaviour
{
    public enum EDisplayType { // 展示涉及到的场景
        UI,
        Game,
    }
    [RewrieteInspector.Rename("展现场景")]
    public EDisplayType pEDisplayType = EDisplayType.UI;

	[RewrieteInspector.Rename("武器附着点")]
    public Transform pTransWeaponParent = null;
    private Transform mTransCurWeapon = null;
    public Transform pTransCurWeapon {
        get { return this.mTransCurWeapon; }
    }

	[RewrieteInspector.Rename("角色Id")]
    public string pRoleId = null;

	[RewrieteInspector.Rename("测试模型名称")]
    public string pTestName = null;

    void OnEnable()
    {
    }
    public void NotifySwitchWeapon(int id)
	{
	}
    public void NotifySwitchWeapon(string name)
    {
    }

    public void NotifyRecycle()
    {
        if (this.mTransCurWeapon != null)
        {
            // Clearing the field afterwards means a second call, such as from OnDisable after an
            // explicit recycle, does not return the same object twice.
            SingletonNoMono<SEHWeaponManager>.Instance.RecycleWeapon(this.mTransCurWeapon);
            this.mTransCurWeapon = null;
        }
    }

    /// <summary>
    /// Stays at 1 until GetDamageVal runs and changes only when it is called, so it must be
    /// refreshed after the weapon changes.
    /// </summary>
    private int mDamageVal = 1;
    public int pDamageVal {
        get { return this.mDamageVal; }
    }
    /// <summary>
    /// Looks up weapon data by the name of the current weapon's first child, then the config row by
    /// that data's id, and takes Hurt; a missing weapon, data or row gives 1, and Hurt 0 or -3 is
    /// raised to 1 while 5 stays 5.
    /// </summary>
    public void GetDamageVal()
    {
        int val = 1;
        if (this.mTransCurWeapon != null)
        {
            SEHWeaponData wd = SingletonNoMono<SEHWeaponManager>.Instance.GetDataByName(this.mTransCurWeapon.GetChild(0).name);
            if (wd != null)
            {
                RCToolData ptd = null;
                if (ConfigDataT<RCToolData>.dataMap.TryGetValue(wd.id, out ptd))
                {
                    val = ptd.Hurt;
                }
            }
        }
        if (val < 1)
        {
            val = 1;
        }
        this.mDamageVal = val;
    }
    void OnDisable()
    {
        this.NotifyRecycle();
    }
}
