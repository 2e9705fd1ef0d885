/// <summary>
/// Prop subclass whose Init only hands off to the PropBase initialisation.
/// </summary>
public class AIPropBase : PropBase
{
	public AIPropBase()
	{
	}

	
	public override void Init()
	{
		base.Init();
	}
}
