/*
 * Rotating robot that manages three nodes under its first child. It shows a targeting effect at
 * Init, shows a marker effect only until RCPlayerData.Robot_HitMeArse is set, and optionally hides
 * the mesh until StartAni. On start, the mesh reappears with a spawned effect. On the Die
 * behaviour, it records the death direction, sends the animation back to idle, hides both effects
 * and sets the flag, so later robots skip the marker.
 */
using UnityEngine;

/// <summary>
/// 转动型机器人
/// </summary>
public class AniRobot2 : AniActBase {

	/// <summary>
	/// 锁定特效流程路径
	/// </summary>
    private const string TargetingEffectsPath = "Collider/BlueRobot/Bone005/Escene_01_020";
	private const string HitMeArseEffectsPath = "Collider/BlueRobot/Bone005/EScene_02_026";
    private const string MeshRenderPath = "Collider/BlueRobot";

	/// <summary>
	/// 静止锁定特效
	/// </summary>
	private Transform TargetingEffects;
	private Transform HitMeArseEffects;

	/// <summary>
	/// 转动后激活的特效
	/// </summary>
	public bool ControlMeshRender;
	private Transform MeshRenderEffects;


	public override void Init ()
	{
		base.Init ();		

		TargetingEffects = transform.GetChild (0).Find (TargetingEffectsPath);
        if (TargetingEffects != null)
        {
            TargetingEffects.gameObject.SetActive(true);
        }

        HitMeArseEffects = transform.GetChild(0).Find(HitMeArseEffectsPath);
        if (HitMeArseEffects != null)
        {
			// The marker appears only while the flag is still false, that is, until one robot has
			// received the Die behaviour.
			if (!RCPlayerData.Instance.Robot_HitMeArse) {
				HitMeArseEffects.gameObject.SetActive(true);
			} else {
				HitMeArseEffects.gameObject.SetActive(false);
			}
        }

		MeshRenderEffects = transform.GetChild (0).Find (MeshRenderPath);
        // With ControlMeshRender set, the mesh stays hidden until StartAni shows it.
        if (MeshRenderEffects != null && ControlMeshRender)
        {
            MeshRenderEffects.gameObject.SetActive(false);
        }

	}

	public override void StartAni ()
	{
		base.StartAni ();

        if (MeshRenderEffects != null && ControlMeshRender)
        {
            GameObject go = SEHEffectManage.Instance.CreateEffect("Escene_02_030");
            if(go != null)
            {
                // The spawned effect sits half a unit up in the robot's local space.
                go.transform.position = transform.TransformPoint(new Vector3(0,0.5f,0));
            }

            MeshRenderEffects.gameObject.SetActive(true);
        }

	}

    public override void SetRobotBehaviour(Robot2Behaviour RBehaviour)
    {
        base.SetRobotBehaviour(RBehaviour);

        if (RBehaviour == Robot2Behaviour.Die)
        {
            DieFlag = true;
            // The x component of the die direction lies between -7 and -5.
            mDieDir = new Vector3(-UnityEngine.Random.Range(5f,7f), UnityEngine.Random.Range(10f, -10f), 0);

            // Behaviour is set back to Idle after the base call, and the idle trigger is fired,
            // while DieFlag and mDieDir hold the death state.
            curRobotBehaviour = Robot2Behaviour.Idle;
			ColliderAni.SetTrigger(IdleKeyName);

            if (TargetingEffects != null)
            {
                TargetingEffects.gameObject.SetActive(false);
            }

			if (!RCPlayerData.Instance.Robot_HitMeArse) {
				RCPlayerData.Instance.Robot_HitMeArse = true;
			}

			if (HitMeArseEffects != null && HitMeArseEffects.gameObject.activeSelf) {
				HitMeArseEffects.gameObject.SetActive(false);	
			}

        }
    }

}
