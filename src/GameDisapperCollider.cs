/*
 * Init finds the Animator on EffectAnimation/Escene_02_019 under the prop root's first child,
 * leaves it disabled, and hides every child except dark_Quad. A layer-12 entry on a DisappearPoint
 * prop enables the Animator and disables the collider.
 */
using UnityEngine;

public class GameDisapperCollider : ActionBaseCollider
{
	private Animator mGameDisAnimator;
	
	public override void Init (PropType _pType, int _data = 0, string _baseData = "0",  int _propSection = 0)
	{
		base.Init (_pType, _data, _baseData, _propSection);
		
		InitGameSceneDisapper ();
	}
	
	
	
	private void InitGameSceneDisapper()
	{
		mGameDisAnimator = goTf_PParent.GetChild (0).FindChild ("EffectAnimation/Escene_02_019").GetComponent<Animator> ();
		// The object stays inactive while its children are hidden and is reactivated at the end.
		// The Animator remains disabled, so nothing plays until the trigger.
		mGameDisAnimator.gameObject.SetActive (false);
		mGameDisAnimator.enabled = false;
		
		for(int i = 0, lng = mGameDisAnimator.transform.childCount; i < lng; i ++)
		{
			GameObject go = mGameDisAnimator.transform.GetChild(i).gameObject;
			if(go.name != "dark_Quad")
			{
				go.SetActive(false);
			}
		}
		
		mGameDisAnimator.gameObject.SetActive (true);
	}
	

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 12)
		{
			switch (type) 
			{
			case PropType.DisappearPoint:
				mGameDisAnimator.enabled = true;
				SetCollider (false);
				break;
				
			default:
				break;
			}
		}
	}
}
