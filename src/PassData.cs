/*
 * Holds one record of configuration values as public auto-properties with no logic of their own:
 * integers, floats, strings, integer lists and integer-to-integer dictionaries. The class passes
 * itself as the type argument to ConfigDataT and carries a resource path in two fields.
 */
using System.Collections.Generic;

public class PassData : ConfigDataT<PassData>
{
	/// <summary>
	/// The constructor sets nothing, so every list, dictionary and string property starts as null
	/// and every number property starts at zero until assigned.
	/// </summary>
	public PassData()
	{
	}

	public int BattleSpaceId
	{
		get;
		set;
	}

	public int MapId
	{
		get;
		set;
	}

	public int HangHarm
	{
		get;
		set;
	}

	public int passRewards
	{
		get;
		set;
	}

	public int RunRate
	{
		get;
		set;
	}

	/// <summary>
	/// Each setter replaces the whole collection reference rather than merging into it.
	/// </summary>
	public Dictionary<int, int> gameMode
	{
		get;
		set;
	}

	public Dictionary<int, int> dieFly
	{
		get;
		set;
	}

	public string star2Content
	{
		get;
		set;
	}

	public string star3Content
	{
		get;
		set;
	}

	public string BGMusic
	{
		get;
		set;
	}

	public int twoStar
	{
		get;
		set;
	}

	public int twoStarValue
	{
		get;
		set;
	}

	public int threeStar
	{
		get;
		set;
	}

	public int threeStarValue
	{
		get;
		set;
	}

	public List<int> mainAward
	{
		get;
		set;
	}

	public List<int> selectAward
	{
		get;
		set;
	}

	public List<int> failureAward
	{
		get;
		set;
	}

	public List<int> fallAward
	{
		get;
		set;
	}

	public List<int> beforePass
	{
		get;
		set;
	}

	public List<int> starAward
	{
		get;
		set;
	}

	public List<int> free1Award
	{
		get;
		set;
	}

	public List<int> free2Award
	{
		get;
		set;
	}

	public int PositionX
	{
		get;
		set;
	}

	public int PositionY
	{
		get;
		set;
	}

	public int AppEnv
	{
		get;
		set;
	}

	public int NormalCarCount
	{
		get;
		set;
	}

	public int SprintCarCount
	{
		get;
		set;
	}

	public float NormalCarDelta
	{
		get;
		set;
	}

	public float SprintCarDelta
	{
		get;
		set;
	}

	public float SprintTime
	{
		get;
		set;
	}

	public float CarForwordDistance
	{
		get;
		set;
	}

	public int CarSpace
	{
		get;
		set;
	}

	public int CarScoreAddition
	{
		get;
		set;
	}

	public List<int> DisableTaskID
	{
		get;
		set;
	}

	public List<int> UseTaskID
	{
		get;
		set;
	}

	public Dictionary<int, int> TaskData
	{
		get;
		set;
	}

	public Dictionary<int, int> TaskDataMax
	{
		get;
		set;
	}

	public Dictionary<int, int> TaskDataRatio
	{
		get;
		set;
	}

	/// <summary>
	/// Being public and static, this path can be read without an instance; it holds the same text
	/// as CONFIG_PATH, so the two must be changed together.
	/// </summary>
	public static readonly string fileName = "Data/XML/DLXML/DLPassData";

	/// <summary>
	/// Nothing in this class reads this private constant.
	/// </summary>
	private const string CONFIG_PATH = "Data/XML/DLXML/DLPassData";
}
