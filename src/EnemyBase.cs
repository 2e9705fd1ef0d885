/// <summary>
/// Enemy item that, after base initialisation, registers the colliders under ColliderNode with its
/// type and zero data. It passes each state update's timing, position, state and section on to
/// AniBase.
/// </summary>
public class EnemyBase : ItemBase
{
	public EnemyBase()
	{
	}

	
	public override void Init()
	{
		base.Init();
		System.Collections.Generic.List<UnityEngine.Transform> list = new System.Collections.Generic.List<UnityEngine.Transform>();
		this.AddTransform(ref list, this.ColliderNode);
		this.InitBaseCollider(list, this.type, 0);
	}

	
	protected override void UpdateState(float deltaTime, UnityEngine.Vector3 pos, int state, int section)
	{
		base.UpdateState(deltaTime, pos, state, section);
		this.aniBase.UpdateBehaviour(deltaTime, pos, state, section);
	}
}
