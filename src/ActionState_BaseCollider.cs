/*
 * Drives a legacy Animation on the prop root's first child. Init finds the Idle and Action clips
 * whose names contain BaseData and plays Idle. A layer-12 entry plays Action and hides the
 * ColliderN child.
 */
using UnityEngine;

public class ActionState_BaseCollider : BaseCollider 
{
	protected const string Idle = "Idle";
	protected const string Action = "Action";

	
	protected Animation ColliderAni;
	protected string IdleName;
	protected string ActionName;
	
	public override void Init(PropType _type, int _data = 0, string _baseData = "0", int _propSection = 0)
	{
		base.Init (_type, _data, _baseData, _propSection);
		ColliderAni = goTf_PParent.GetChild(0).GetComponent<Animation>();
		SetCollider (true);
		
		// This is a substring match. With BaseData "1", both "Idle1" and "Idle10" match, and the
		// last one iterated wins. If none match, the name keeps its earlier value, which is null
		// on the first Init.
		foreach(AnimationState state in ColliderAni)
		{
			if(state.name.Contains(Idle+_baseData))
			{
				IdleName = state.name;
			}
			else if(state.name.Contains(Action+_baseData))
			{
				ActionName = state.name;
			}
		}


		ColliderAni.Play(IdleName);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 12)
		{
			ColliderAni.Play(ActionName);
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
