/*
 * Base class for prop trigger scripts. Init stores the prop type, data and section, and caches the
 * transform three parents up as the prop root. Subclasses use that root to find child colliders
 * and to recycle the whole prop. Most virtual hooks are empty defaults.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseCollider : MonoBehaviour
{
	protected PropType type;
	protected int TypeData;
	protected string BaseData;
	
	protected Transform goTf_PParent;
	protected List<Vector3> positon_list;

	protected int PropSection;

	public virtual void Init(PropType _pType, int _data = 0, string _baseData = "0", int _propSection = 0)
	{
		type = _pType;
		TypeData = _data;
		BaseData = _baseData;
		// Assumes at least three ancestors. Init must run before SetCollider or Recycle, since
		// both use this root.
		goTf_PParent = transform.parent.parent.parent;
		PropSection = _propSection;
	}
	
	public virtual void SetColliderState(bool flag){}

	public virtual void SetColliderDamage(int value){}

	public virtual void SetTypeData(int typeData){TypeData = typeData;}

	public virtual void ParentDamage(float damage){}
	
	public virtual float ExplosionEnergy(){return 0.0f;}

	public virtual void RecycleParent(){Recycle();}
	
	protected virtual void Recycle()
	{
		if(goTf_PParent != null)
		{
			// When UseMode is 1, the root goes back to the manager's pool. Any other mode only
			// hides it.
			if(SceneSectionManager.Instance.UseMode == 1)
				SceneSectionManager.Instance.PropRecycle(goTf_PParent.gameObject);
			else
				goTf_PParent.gameObject.SetActive(false);
		}
	}
	
	

	protected virtual void SetCollider(bool flag)
	{
		if(goTf_PParent.GetChild(0).Find("Collider") != null)
		{
			goTf_PParent.GetChild(0).Find("Collider").gameObject.SetActive(flag);
		}
	}
}
