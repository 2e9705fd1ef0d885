/// <summary>
/// Base of the game's plain (non-MonoBehaviour) systems such as GameSpawnManager. A system gets
/// OnInit and then OnSystemInit when it is constructed. The level and destroy hooks belong to
/// scene changes, which the game does not make here, so nothing raises them.
/// </summary>
public class SystemBase
{
	public SystemBase()
	{
		OnInit();
		OnSystemInit();
	}

	protected virtual void OnInit()
	{
	}

	protected virtual void OnSystemInit()
	{
	}

	protected virtual void OnSystemLevelWasLoaded(int levelId)
	{
	}

	protected virtual void OnSystemLevelGoingUnload()
	{
	}

	protected virtual void OnSystemDestroy()
	{
	}
}
