using UnityEngine;

/// <summary>
/// 飞机逻辑设置基类
/// </summary>
public class AniPlaneBase : AniBase
{
    protected PlaneLogic pLogic;


    /// <summary>
    /// pLogic is set in a subclass Init. The bare subclasses leave it null and answer as AniBase
    /// does.
    /// </summary>
    public override float ExplosionEnergy()
    {
        return pLogic == null ? base.ExplosionEnergy() : pLogic.GetExplosionEnergy();
    }

    public override void Damage(float damage)
    {
        base.Damage(damage);
        // Recycles when the logic reports a kill. The base Recycle does nothing.
        if (pLogic != null && pLogic.Damage(damage))
        {
            Recycle();
        }
    }

    public virtual void Recycle()
    {
    }
}
