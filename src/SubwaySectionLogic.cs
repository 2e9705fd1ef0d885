/*
 * Lazily created singleton that switches SectionData to the subway section and builds a fresh
 * SectionLogic at (0, SpaceHeight, -10), seeded for the current mode. It also adds a
 * SkyBoxSubPlane sky box, which it cleans when the section is cleared.
 */
using UnityEngine;

public class SubwaySectionLogic : SceneSectionLogic
{
	private static SubwaySectionLogic mInstance = null;
	
	private static Vector3 StartOffsetPositon = new Vector3(0f, TheGlobalVariable.SpaceHeight, -10f);
	
	public static SubwaySectionLogic Instance
	{
		get
		{
			if( mInstance == null )
			{
				mInstance = new SubwaySectionLogic();
			}
			return mInstance;
		}
	}
	
	/// <summary>
	/// 初始化
	/// </summary>
	public override void Init( int level = 92, int baseData = 0 )
	{
		SectionStateFlag = false;
		SectionData.Instance.ChangeToSubwaySection( level, baseData );				// 路面读取切换为地下通路
		SpaceSectionInit();
		SectionStateFlag = true;
	}
	
	/// <summary>
	/// 地下通路区块初始化
	/// </summary>
	public void SpaceSectionInit()
	{
		sLogic = new SectionLogic();
		sLogic.InitExternalData( StartOffsetPositon );
		sLogic.InitData();
		
		if( SceneSectionManager.Instance.UseMode == 1 )
		{
			sLogic.InitRoadProp_Point();
		}else
		{
			sLogic.InitRoadProp();
		}

		// The loaded prefab must carry SkyBoxSubLogic, which becomes the shared instance.
		GameObject go = GameObject.Instantiate( Resources.Load( "Prefabs/Camera/Main Camera/SkyBoxSubPlane" ) ) as GameObject;
	
		SkyBoxSubLogic.Instance = go.GetComponent<SkyBoxSubLogic>();
		SkyBoxSubLogic.Instance.InitSkyBox();
	}

	public override void ClearSectionLogic()
	{
		base.ClearSectionLogic ();

		// Base cleanup runs first; the sky box is cleaned only if an instance was set.
		if( null != SkyBoxSubLogic.Instance )
		{
			SkyBoxSubLogic.Instance.CleanSkyBox();
		}
	}
}
