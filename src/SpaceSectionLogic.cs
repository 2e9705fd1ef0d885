/*
 * Lazily created singleton that switches SectionData to the sky section and builds a fresh
 * SectionLogic starting at (0, SpaceHeight, -10). SectionStateFlag stays false during setup and
 * becomes true afterwards.
 */
using UnityEngine;

public class SpaceSectionLogic : SceneSectionLogic
{
	private static SpaceSectionLogic mInstance = null;
	
	private static Vector3 StartOffsetPositon = new Vector3(0f, TheGlobalVariable.SpaceHeight, -10f);
	
	public static SpaceSectionLogic Instance
	{
		get
		{
			if( mInstance == null )
			{
				mInstance = new SpaceSectionLogic();
			}
			return mInstance;
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public override void Init( int level = 91, int baseData = 0 )
	{
		SectionStateFlag = false;
		SectionData.Instance.ChangeToSkySection( level, baseData );				// 路面读取切换为宇宙
		SpaceSectionInit();
		SectionStateFlag = true;
	}
	
	/// <summary>
	/// 宇宙区块初始化
	/// </summary>
	public void SpaceSectionInit()
	{
		sLogic = new SectionLogic();
		sLogic.InitExternalData( StartOffsetPositon );
		sLogic.InitData();

		// Point mode seeds three queued roads; other modes seed one prop-then-road step.
		if( SceneSectionManager.Instance.UseMode == 1 )
		{
			sLogic.InitRoadProp_Point();
		}else
		{
			sLogic.InitRoadProp();
		}
	}
}
