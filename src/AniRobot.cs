/*
 * Robot that plays one clip of its Collider child's Animation. Init sorts the clips into idle,
 * left, right, max-left and max-right names by substring. ResetBaseData maps the values 0 to 4
 * onto those names, and StartAni plays the chosen one.
 */
using UnityEngine;

public class AniRobot : AniBase {
	private const string ColliderName = "Collider";
	private const string ActionLeftKeyName = "ActionLeft";
	private const string ActionRightKeyName = "ActionRight";
	private const string ActionMaxLeftKeyName = "ActionMaxLeft";
	private const string ActionMaxRightKeyName = "ActionMaxRight";

	private Animation ColliderAni;
	private string ActionUseName;

	private string ActionLeftName;
	private string ActionRightName;
	private string ActionMaxLeftName;
	private string ActionMaxRightName;
	
	public override void Init ()
	{
		base.Init ();
		ColliderAni = transform.GetChild (0).Find (ColliderName).GetComponent<Animation> ();

		// 'ActionMaxLeft' does not contain 'ActionLeft', nor 'ActionMaxRight' contain
		// 'ActionRight', so the ordered checks give each key its own clip.
		foreach (AnimationState subState in ColliderAni) {
			if(subState.name.Contains(IdleKeyName)){
				IdleName = subState.name;
			}else if(subState.name.Contains(ActionLeftKeyName)){
				ActionLeftName = subState.name;
			}else if(subState.name.Contains(ActionRightKeyName)){
				ActionRightName = subState.name;
			}else if(subState.name.Contains(ActionMaxLeftKeyName)){
				ActionMaxLeftName = subState.name;
			}else if(subState.name.Contains(ActionMaxRightKeyName)){
				ActionMaxRightName = subState.name;
			}
		}
	}

	public override void ResetBaseData (int baseData)
	{
		base.ResetBaseData (baseData);
		// Values outside 0 to 4 keep the previous choice; for example, 2 selects the ActionRight
		// clip.
		switch (baseData) {
		case 0:
			ActionUseName = IdleName;
			break;
		case 1:
			ActionUseName = ActionLeftName;
			break;
		case 2:
			ActionUseName = ActionRightName;
			break;
		case 3:
			ActionUseName = ActionMaxLeftName;
			break;
		case 4:
			ActionUseName = ActionMaxRightName;
			break;
		default:
			break;
		}
	}

	public override void StartAni ()
	{
		base.StartAni ();

		// ResetBaseData must run before this call so that ActionUseName holds a clip name.
		ColliderAni.Play (ActionUseName);
	}
}
