/*
 * Init shows ColliderN and fires the Animator's Idle trigger. A layer-12 entry fires Action and
 * hides ColliderN.
 */
using UnityEngine;

public class ActionState_BaseCollider_ani : BaseCollider 
{
	/// <summary>
	/// Must be assigned before Init, which sets its trigger at once.
	/// </summary>
	public Animator pAni;

	public override void Init (PropType _type, int _data = 0, string _baseData = "0",  int _propSection = 0){
		base.Init (_type, _data, _baseData, _propSection);
		SetCollider (true);
		
		pAni.SetTrigger ("Idle");
	}

	void OnTriggerEnter (Collider other){
		if(other.gameObject.layer == 12)
		{
			pAni.SetTrigger("Action");
			SetCollider (false);
		}
	}

	protected override void SetCollider (bool flag){
		Transform trans = goTf_PParent.GetChild (0).Find ("ColliderN");
		
		if(trans != null)
		{
			trans.gameObject.SetActive(flag);
		}
	}
}
