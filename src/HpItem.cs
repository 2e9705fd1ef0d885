/*
 * Shows or hides one health slot's background, depending on whether its slot number fits within
 * the role's configured maximum health.
 */
using UnityEngine;

public class HpItem : UIElement
{
    UIImage HpBg;
    int Hpid = 0;

    protected override void OnCreate()
    {
        HpBg = GetElement<UIImage>("HpBg");
    }

    public void initHpItem(int hpid, int roleid)
    {
        // The slot index is zero-based, so with maxHp 3, indices 0 to 2 show the background and
        // index 3 (Hpid 4) hides it.
        Hpid = hpid + 1;
        if (Hpid > ConfigDataT<RCRoleInfoData>.dataMap[roleid].maxHp)
        {
            HpBg.Hide();
        }
        else
        {
            HpBg.Show();
        }
    }

    protected override void OnShow()
    {
        Show();
    }

    protected override void OnHide()
    {
        Hide();
    }
}
