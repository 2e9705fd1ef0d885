/// <summary>
/// Obstacle that resets its animation from BaseData parsed as an integer and updates it with the
/// position on each state update.
/// </summary>
public class CarBase : ObstacleBase
{
	public CarBase()
	{
	}

	
	public override void Init()
	{
		base.Init();
		this.aniBase.ResetBaseData(int.Parse(this.BaseData));
	}

	
	protected override void UpdateState(float deltaTime, UnityEngine.Vector3 pos, int state, int section)
	{
		base.UpdateState(deltaTime, pos, state, section);
		this.aniBase.UpdateBehaviour(pos, state);
	}
}
