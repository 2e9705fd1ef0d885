/*
 * Ultimate projectile: a boss-part hit deals pDamage + 1 (11 by default) with the flag true and
 * then despawns it. Other hits only get the base hit effect, so it keeps flying until its lifetime
 * or distance runs out.
 */
using UnityEngine;
using RewrieteInspector;

/// <summary>
/// 玩家大招
/// </summary>
public class SEHPlayerUniqueSkill : SEHPlayerFireBase
{
    /// <summary>
    /// 大招伤害
    /// </summary>
    [Rename("大招伤害")]
    public int pDamage = 10;

    protected override void RewriteHitBoss(Collider other)
    {

        int num = 1;
        if (SEHCharacterManager.Instance.pPlayer != null)
        {
        }
        other.transform.parent.gameObject.GetComponent<SEHBossLogic2>().SubHp(pDamage + num, true);
        GameSpawnManager.Instance.DespawnEffect(this.gameObject);
    }

    protected override void RewriteHitBossAI(Collider other)
    {
    }

    protected override void RewriteHitItem(Collider other)
    {
    }

    protected override void RewriteHitGround(Collider other)
    {

    }
}
