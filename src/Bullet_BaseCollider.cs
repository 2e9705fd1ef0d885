/*
 * The PropType marks which side a bullet belongs to. Out* types act on colliders tagged OtherASide
 * or OtherBSide, and Other* types act on OurASide or OurBSide. An A-side target takes damage equal
 * to this bullet's AniBase explosion energy, while a B-side target has its prop recycled.
 */
using UnityEngine;

public class Bullet_BaseCollider : BaseCollider
{

	public override void Init(PropType _pType, int _data = 0, string _baseData = "0",  int _propSection = 0)
	{
		base.Init (_pType, _data, _baseData, _propSection);
	}

	public override void ParentDamage(float damage)
	{
		// The prop root must carry an AniBase.
		goTf_PParent.GetComponent<AniBase>().Damage(damage);
	}

	public override float ExplosionEnergy ()
	{
		return goTf_PParent.GetComponent<AniBase>().ExplosionEnergy();
	}
	
	void OnTriggerEnter(Collider other)
	{
		// All other types ignore every collision.
		switch (type) 
		{
		case PropType.OutASide:
			if (other.tag.Equals("OtherASide")) 
			{
				// The target must have a BaseCollider component. The damage comes from this
				// bullet's own root, not the target's.
				other.GetComponent<BaseCollider>().ParentDamage(ExplosionEnergy());
			}
			else if (other.tag.Equals("OtherBSide"))
			{
				other.GetComponent<BaseCollider>().RecycleParent();
			}
			break;

		case PropType.OutBSide:
			if (other.tag.Equals("OtherASide"))
			{
				other.GetComponent<BaseCollider>().ParentDamage(ExplosionEnergy());
			}
			else if (other.tag.Equals("OtherBSide"))
			{
				other.GetComponent<BaseCollider>().RecycleParent();
			}
			break;

		case PropType.OtherASide:
			if (other.tag.Equals("OurASide"))
			{
				other.GetComponent<BaseCollider>().ParentDamage(ExplosionEnergy());
			}
			else if (other.tag.Equals("OurBSide"))
			{
				other.GetComponent<BaseCollider>().RecycleParent();
			}
			break;

		case PropType.OtherBSide:
			if (other.tag.Equals("OurASide"))
			{
				other.GetComponent<BaseCollider>().ParentDamage(ExplosionEnergy());
			}
			else if (other.tag.Equals("OurBSide"))
			{
				other.GetComponent<BaseCollider>().RecycleParent();
			}
			break;
		
		default:
			break;
		}
	}
}
