/*
 * Suck behaviour that also spins its Collider child and, with UseSpeed, moves the object forward
 * along targetQuaternion at Speed. The effect node is hidden at Init and shown on StartAni, and
 * Speed can be replaced from int or float base data.
 */
using UnityEngine;

public class AniSelfSuckRotEffect : AniSelfSuck {
	/// <summary>
	/// 碰撞器路径</summary>
	private const string colliderPath = "Collider";
	/// <summary>
	/// 碰撞器</summary>
	private Transform colliderTf;

	public float SelfRotation = 10f;
	public float Speed = 20f;

	public bool UseSpeed;

	private Vector3 CalOffset;
	/// <summary>
	/// 如果是不是相对的运动方向</summary>
	private bool UnOpposite;

	/// <summary>
	/// 相对的运动距离</summary>
	public float TheMoveDis = 500;
	public override void Init ()
	{
		base.Init ();

		effectTf = transform.GetChild (0).Find (EffectPath);
		effectTf.gameObject.SetActive (false);

		colliderTf = transform.GetChild (0).Find (colliderPath);

		CalOffset = Vector3.zero;

		// Only an exactly zero y euler angle marks the unrotated direction; UnOpposite is never
		// set back to false here.
		if (transform.localEulerAngles.y == 0) {
			UnOpposite = true;	
		}
	}

	/// <summary>
	/// Does not call the base version; it only replaces Speed.
	/// </summary>
	public override void ResetBaseData (int speed = 0)
	{
		Speed = speed;
	}

	public override void ResetfloatData (float data)
	{
		Speed = data;
	}

	public override void StartAni ()
	{
		base.StartAni ();

		effectTf.gameObject.SetActive (true);
	}

	public override void UpdateBehaviour (float deltaTime, Vector3 pos, int state, int section)
	{
		base.UpdateBehaviour (deltaTime, pos, state, section);

		colliderTf.Rotate (new Vector3 (0, SelfRotation, 0));

		if (UseSpeed) {
			// In the unrotated direction, movement stops for good once the accumulated z offset
			// passes TheMoveDis.
			if (UnOpposite && CalOffset.z > TheMoveDis) {
				return;
			}

            if (((state >> (int)ConsumeState.Type_AniStop) & 1) == 1)
            {
                return;
            }

            if (UseSpeedCoefficient)
            {
                targetOffV3 = targetQuaternion * Vector3.forward * Speed * SEHCharacterManager.Instance.pPlayer.GetSpeedCoefficient();
            }
            else
            {
                targetOffV3 = targetQuaternion * Vector3.forward * Speed;
            }

			// A Lerp from zero by deltaTime gives targetOffV3 × deltaTime; for example, Speed 20
			// over 0.02 s moves 0.4 units, which is also added to CalOffset.
			Vector3 _ov3 = Vector3.Lerp (Vector3.zero, targetOffV3, Time.deltaTime);
			CalOffset += _ov3;

			transform.position += _ov3;

		}
	}
}
