/*
 * Player fireball: a boss-part hit takes HP from the SEHBossLogic2 on the collider's parent, and
 * every handled hit despawns the fireball.
 */
using UnityEngine;

/// <summary>
/// 玩家火球
/// </summary>
public class SEHPlayerFireball : SEHPlayerFireBase
{
    protected override void RewriteHitBoss(Collider other)
    {
        int num = 0;
        if (SEHCharacterManager.Instance.pPlayer != null)
        {
        }
        // Damage is 1 + num with num at 0, so one point; false is passed here where the unique
        // skill passes true.
        other.transform.parent.gameObject.GetComponent<SEHBossLogic2>().SubHp(1 + num, false);
        GameSpawnManager.Instance.DespawnEffect(this.gameObject);
    }

    protected override void RewriteHitBossAI(Collider other)
    {
        GameSpawnManager.Instance.DespawnEffect(this.gameObject);
    }

    protected override void RewriteHitItem(Collider other)
    {
        GameSpawnManager.Instance.DespawnEffect(this.gameObject);
    }

    protected override void RewriteHitGround(Collider other)
    {
        GameSpawnManager.Instance.DespawnEffect(this.gameObject);
    }

}
