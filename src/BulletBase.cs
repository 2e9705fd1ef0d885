/// <summary>
/// Bullet item whose Init fetches and initialises its AniBase itself without calling the base Init,
/// then registers the colliders under ColliderNode with its type and typeData. BeginMoveFlag stays
/// false until AniBase is ready, and section updates move the bullet only when both UseStepTime and
/// that flag are set.
/// </summary>
public class BulletBase : ItemBase
{
	public int typeData;

	public BulletBase()
	{
	}

	
	public override void Init()
	{
		this.BeginMoveFlag = false;
		this.aniBase = base.GetComponent<AniBase>();
		this.aniBase.Init();
		this.BeginMoveFlag = true;
		System.Collections.Generic.List<UnityEngine.Transform> list = new System.Collections.Generic.List<UnityEngine.Transform>();
		this.AddTransform(ref list, this.ColliderNode);
		this.InitBaseCollider(list, this.type, this.typeData);
	}

	
	public override void UpdateSectionState(float deltaTime, UnityEngine.Vector3 pos, int state, int section)
	{
		if (this.UseStepTime && this.BeginMoveFlag)
		{
			this.UpdateState(deltaTime, pos, state, section);
		}
	}

	
	protected override void UpdateState(float deltaTime, UnityEngine.Vector3 pos, int state, int section)
	{
		base.UpdateState(deltaTime, pos, state, section);
		this.aniBase.UpdateBehaviour(deltaTime, pos, state, section);
	}
}
