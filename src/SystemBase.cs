using System.Collections.Generic;

/// <summary>
/// Base of the game's plain (non-MonoBehaviour) systems such as GameSpawnManager. A system is
/// registered when it is constructed and gets OnInit and OnSystemInit right away; the level hooks
/// reach every registered system through the static calls below.
/// </summary>
public class SystemBase
{
	private static List<SystemBase> mSystemList = new List<SystemBase>();

	public SystemBase()
	{
		mSystemList.Add(this);
		OnInit();
		OnSystemInit();
	}

	//场景加载完成
	public static void SystemLevelWasLoaded(int levelId)
	{
		for (int i = 0; i < mSystemList.Count; i++)
		{
			mSystemList[i].OnSystemLevelWasLoaded(levelId);
		}
	}

	//场景即将卸载
	public static void SystemLevelGoingUnload()
	{
		for (int i = 0; i < mSystemList.Count; i++)
		{
			mSystemList[i].OnSystemLevelGoingUnload();
		}
	}

	//销毁全部系统
	public static void SystemDestroy()
	{
		for (int i = 0; i < mSystemList.Count; i++)
		{
			mSystemList[i].OnSystemDestroy();
		}
		mSystemList.Clear();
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
