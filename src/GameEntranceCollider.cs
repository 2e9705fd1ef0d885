/*
 * Init disables the Animator on the prop root's first child and hides all its children. A layer-12
 * entry on a DisappearPoint prop starts the Animator.
 */
using UnityEngine;

public class GameEntranceCollider : BaseCollider 
{
	private Animator mAnimator;

	public override void Init (PropType _pType, int _data = 0, string _baseData = "0",  int _propSection = 0)
	{
		base.Init (_pType, _data, _baseData, _propSection);

		mAnimator = goTf_PParent.GetChild (0).GetComponent<Animator> ();
		mAnimator.enabled = false;

		for(int i = 0, lng = goTf_PParent.GetChild(0).childCount; i < lng; i ++)
		{
			goTf_PParent.GetChild(0).GetChild(i).gameObject.SetActive(false);
		}

		// This runs after the loop so the Collider child, which the loop hid, is shown again.
		SetCollider (true);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 12)
		{
			switch (type) 
			{
			case PropType.DisappearPoint:
				mAnimator.enabled = true;
				SetCollider (false);
				break;
				
			default:
				break;
			}
		}
	}


}
