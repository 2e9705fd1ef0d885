/*
 * Rolling car that, on each update, spins the EffectAnimation node about x by SelfRotation, shows
 * an optional special node once, and rocks ShakeNode about z between -ZRotationOffset and
 * +ZRotationOffset. When UseAniStop is on and the AniStop bit of state is set, all of this is
 * skipped.
 */
using UnityEngine;

/// <summary>
/// 滚动车基础脚本</summary>
public class AniScroll : AniCar {
	protected const string EffectAnimation = "EffectAnimation";
	protected const string SpecialNode = "SpecialNode";

	public float SelfRotation;
	private Transform EffectAnimationTf;

	/// <summary>
	/// 特殊节点</summary>
	public bool UseSpecialNode;
	private Transform SpecialNodeTf;
	private bool InSpecialNode;

	public bool UseZRotationAxis;

    public bool UseAniStop;

	/// <summary>
	/// Z轴旋转偏移</summary>
	[Range(0,30)]
	public float ZRotationOffset;
	/// <summary>
	/// Z轴旋转速度</summary>
	public float ZRotationStrength;
	private float CurZRotationOffset;
	private int LR_ZRotation;
	private Transform ShakeNode;

	public override void Init (){
		base.Init ();

		EffectAnimationTf = transform.GetChild (0).Find (EffectAnimation);
		EffectAnimationTf.localEulerAngles = Vector3.zero;

		ShakeNode = transform.GetChild (0).Find ("EffectAnimation/ShakeNode");
		CurZRotationOffset = 0;
		LR_ZRotation = 1;

		// Init forces z rocking on, overriding the inspector value each time it runs.
		UseZRotationAxis = true;

		// SpecialNode is looked up on this transform itself, not under the first child.
		SpecialNodeTf = transform.Find (SpecialNode);
		if (SpecialNodeTf != null) {
			SpecialNodeTf.gameObject.SetActive (false);	
		}
		InSpecialNode = false;
	}

	public override void UpdateBehaviour (Vector3 pos, int state){
		base.UpdateBehaviour (pos, state);

        // state is a bit mask indexed by ConsumeState values.
        if (UseAniStop && (((state >> (int)ConsumeState.Type_AniStop) & 1) == 1))
        {
            return;
        }

		EffectAnimationTf.Rotate (new Vector3(SelfRotation,0,0));

		// When UseSpecialNode is on, SpecialNodeTf must exist; it is activated once and left
		// active.
		if (UseSpecialNode && !InSpecialNode) {
			InSpecialNode = true;
			SpecialNodeTf.gameObject.SetActive (true);
		}

		if(UseZRotationAxis && ShakeNode != null){
			// Direction flips at a bound, so the offset can overshoot by up to one step. Example
			// with bound 10 and strength 4: 4, 8, 12, then 8, 4, 0, -4, -8, -12, then back up.
			if(CurZRotationOffset <= -ZRotationOffset){
				LR_ZRotation = 1;
			}else if(CurZRotationOffset >= ZRotationOffset){
				LR_ZRotation = -1;
			}

			if(LR_ZRotation == 1){
				CurZRotationOffset += ZRotationStrength;
				Vector3 _v3 = ShakeNode.localEulerAngles;
				_v3.z = CurZRotationOffset;
				ShakeNode.localEulerAngles = _v3;	
			}else if(LR_ZRotation == -1){
				CurZRotationOffset -= ZRotationStrength;
				Vector3 _v3 = ShakeNode.localEulerAngles;
				_v3.z = CurZRotationOffset;
				ShakeNode.localEulerAngles = _v3;	
			}
		}

	}
}
