/*
 * Drives the object's animation by how far it lies ahead, in z, of the position passed to each
 * state update. Beyond IdleStartDis nothing is switched, and inside it the object stands. Once the
 * gap falls under RunStartDis it keeps running from then on, until Init clears the latch. Init
 * also clamps the thresholds so that RunStartDis ≤ IdleStartDis ≤ PropStartDis.
 */
using UnityEngine;

public class AiBase : ItemBase
{
	private bool StartUpdate;

	/// <summary>
	/// Latch that is set on the first update where the gap drops under RunStartDis; after that the
	/// object runs on every update whatever the distance.
	/// </summary>
	private bool UseUpdate;

	public float IdleStartDis = 50f;

	public float RunStartDis = 40f;

	private Vector3 Pos;

	private int State;

	public AiBase()
	{
	}

	
	public override void Init()
	{
		base.Init();
		this.StartUpdate = false;
		this.UseUpdate = false;
		this.InitData();
	}

	/// <summary>
	/// With PropStartDis 30 and the defaults 50 and 40, both thresholds become 30, so the stand
	/// band disappears and the object goes straight to running.
	/// </summary>
	private void InitData()
	{
		if (this.PropStartDis < this.IdleStartDis)
		{
			this.IdleStartDis = this.PropStartDis;
		}
		if (this.IdleStartDis < this.RunStartDis)
		{
			this.RunStartDis = this.IdleStartDis;
		}
	}

	
	protected override void UpdateState(float deltaTime, Vector3 pos, int state, int section)
	{
		base.UpdateState(deltaTime, pos, state, section);
		// A dying object keeps its death behaviour; stand or run are not switched in.
		if (this.aniBase.GetBehaviour(MonsterBehaviour.Die))
		{
			return;
		}
		if (this.UseUpdate)
		{
			this.aniBase.SwitchBehaviour(MonsterBehaviour.Run);
			this.aniBase.UpdateBehaviour(pos, state);
		}
		else if (base.transform.position.z - pos.z < this.RunStartDis)
		{
			// The gap is this object's z minus pos.z only; with the defaults, a gap of 35 is under
			// 40 and starts the latch.
			this.UseUpdate = true;
			this.aniBase.SwitchBehaviour(MonsterBehaviour.Run);
			this.aniBase.UpdateBehaviour(pos, state);
		}
		else if (base.transform.position.z - pos.z < this.IdleStartDis)
		{
			// Between RunStartDis and IdleStartDis the object only stands.
			this.aniBase.SwitchBehaviour(MonsterBehaviour.Stand);
			this.aniBase.UpdateBehaviour(pos, state);
		}
	}
}
