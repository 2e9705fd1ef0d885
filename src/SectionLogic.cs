/*
 * Streams a level's roads, props and bullets around the moving player, taking layout from
 * SectionData and pooled objects from GameSpawnManager. Callers run InitExternalData before
 * InitData, then seed with InitRoadProp, or InitRoadProp_Point when UseMode is 1, and call
 * SectionUpdate every frame. Roads are chained end to end through RecordEndRoadPosition. Each
 * placed road advances the cursors curRoadUnitList, curRoadIDList and curLevelList through
 * UpRoadUnitList, UpRoadIDList and UpLevelList. Props for a road ID are laid at the current chain
 * end. Objects left far behind, or deactivated, go back to their pools.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///  区块逻辑，最核心的部分，很重要，请参考策划安全文档章节
/// </summary>
public class SectionLogic
{
	/// <summary>
	/// 不同的roadlogic 模式，目前支持Normal 和 任务循环
	/// </summary>
	public enum RoadMode
	{
		/// <summary>
		/// After the last road ID of a level, UpLevelList moves straight on to the next level.
		/// </summary>
		Normal = 0,
		/// <summary>
		/// Replays the level's road chain through RepeatSectionData until RoadCalManager reports a
		/// finish point, then moves to the next level.
		/// </summary>
		TaskCycle = 1
	}
	/// <summary>
	/// 保存当前路面的最大数目
	/// </summary>
	const int MaxRoadCount = 4;
	/// <summary>
	/// 当物件超过此距离回收
	/// </summary>
	const float ClearPropsDis = 50f;
	/// <summary>
	/// 当路超过此距离回收
	/// </summary>
	const float ClearRoadDis = 130f;
	/// <summary>
	/// 子弹轨迹正常区域
	/// </summary>
	const int CameraXOff = 40;
	/// <summary>
	/// 子弹轨迹正常区域
	/// </summary>
	const int CameraZOff = 40;
	/// <summary>
	/// 本关开始的起始位置
	/// </summary>
	Vector3 StartOffsetPositon;
	/// <summary>
	/// 当前玩家的状态
	/// </summary>
	int RoleState;
	/// <summary>
	/// 提前屏蔽的物件数目
	/// </summary>
	int PropFilterCount;
	/// <summary>
	/// 滚动模式下的地图组合字符串
	/// </summary>
	string RoadIDSceneDList;
	/// <summary>
	/// 地图组合ID，不为空则必须识别！！
	/// </summary>
	string RoadGroupRandomID;
	/// <summary>
	/// 切换区域时的z轴距离偏移量，为了保证摄像机追踪物体时在大的数值下不会出现抖动现象
	/// </summary>
	float ChangeSpaceDistance;
	/// <summary>
	/// 当前时间的路的ID，在随机生成时要用到，现已无作用
	/// </summary>
	string curRoadID;
	/// <summary>
	/// 当前路面ID的连锁ID
	/// </summary>
	int curRoadIDChain;
	/// <summary>
	/// 当前角色的位置
	/// </summary>
	Vector3 RolePosition;
	/// <summary>
	/// 当前路面的数目
	/// </summary>
	int curRoadCount;
	/// <summary>
	/// 当前的关卡ID
	/// </summary>
	int curLevelList;
	/// <summary>
	/// 当前的路面ID
	/// </summary>
	int curRoadIDList;
	/// <summary>
	/// 当前的道具生成ID
	/// </summary>
	int curPropIDList;
	/// <summary>
	/// 每次路面批次中的跳转编号
	/// </summary>
	int curRoadUnitList;
	/// <summary>
	/// 重置brodID标识
	/// </summary>
	bool ResetRoadIDList;
	/// <summary>
	/// 回收所有过渡对象标识
	/// </summary>
	bool RecycleAllFlag;
	/// <summary>
	/// 宇宙转换标识
	/// </summary>
	bool ChangeSpaceDistanceFlag;
	/// <summary>
	/// 路面的最后中断端的位置
	/// </summary>
	Vector3 RecordEndRoadPosition;
	/// <summary>
	/// 路面的最后中断端的角度
	/// </summary>
	Vector3 RecordEndRoadRotation;
	/// <summary>
	/// 道具的最后中断端的位置
	/// </summary>
	Vector3 RecordEndPropPosition;
	/// <summary>
	/// 道具的最后中断端的角度
	/// </summary>
	Vector3 RecordEndPropRotation;
	/// <summary>
	/// 路面轨道队列
	/// </summary>
	List<GameObject> mListRoad;
	/// <summary>
	/// 道具队列
	/// </summary>
	List<ItemBase> mListProp;
	/// <summary>
	/// 本次创建的道具队列
	/// </summary>
	List<GameObject> mListCreateProp;
	/// <summary>
	/// 子弹队列
	/// </summary>
	List<GameObject> mListBullet;
	/// <summary>
	/// 临时环绕已屏蔽的物体 当前的附近道具被屏蔽队列 记录在此
	/// </summary>
	List<ItemBase> mAroundRemoveProp;
	/// <summary>
	/// 临时环绕已屏蔽的物体 上一次一次屏蔽队列
	/// </summary>
	List<ItemBase> mPreAroundRemoveProp;
	/// <summary>
	/// 临时已屏蔽的物体 当前屏蔽队列 记录在此
	/// </summary>
	List<ItemBase> mRemoveProp;
	/// <summary>
	/// 临时已屏蔽的物体 上一次一次屏蔽队列
	/// </summary>
	List<ItemBase> mPreRemoveProp;
	/// <summary>
	/// 临时已屏蔽的子弹物体当前屏蔽队列记录在此
	/// </summary>
	List<GameObject> mRemoveBullet;
	/// <summary>
	/// 临时已屏蔽的子弹物体上一次一次屏蔽队列
	/// </summary>
	List<GameObject> mPreRemoveBullet;
	/// <summary>
	/// 带动画的需要重置的物品队列
	/// </summary>
	List<GameObject> mListPropAnimation;
	/// <summary>
	/// 临时需要移除的路面对象
	/// </summary>
	GameObject mRemoveRoadObj;
	/// <summary>
	/// 不同的Section Mode 类型
	/// </summary>
	SectionLogicMode SLMode;
	/// <summary>
	/// 临时路面队列
	/// </summary>
	Queue<GameObject> mQueueRoad;

	/// <summary>
	/// 初始化外部数据
	/// </summary>
	/// <param name="startPos"></param>
	public void InitExternalData(Vector3 startPos)
	{
		// Must run before InitData, which copies this value into both the road and the prop end
		// records.
		StartOffsetPositon = startPos;
	}

	/// <summary>
	/// 初始化内部数据
	/// </summary>
	public void InitData()
	{
		curRoadCount = 0;			//开始运行为0
		curLevelList = 0;			//级别
		curRoadIDList = 0;			// 路面路径编号
		curPropIDList = 0;			//道具路径编号
		curRoadUnitList = 0;		// 单位路面包内编号

		// Forces the next PropLogic to restart curPropIDList at 0; UpRoadIDList sets this again at
		// each level change.
		ResetRoadIDList = true;		//初始化开始首次处理
		// SectionUpdate does nothing while this is true, and InitData is the only place here that
		// sets it back to false after RecycleAll.
		RecycleAllFlag = false;		//区块开始，相应清空所有回收
		ChangeSpaceDistanceFlag = false;

		RolePosition = Vector3.zero;
		// An empty scene list selects per-level lookups through GetUnitInfoDetail instead of the
		// split lookup.
		RoadIDSceneDList = string.Empty;

		// Both chains start at the section's start offset; roads extend RecordEndRoadPosition, and
		// props copy it before each batch.
		RecordEndRoadPosition = StartOffsetPositon;					// 路面的最后中断端的位置
		RecordEndRoadRotation = Vector3.zero;						// 路面的最后中断端的角度
		RecordEndPropPosition = StartOffsetPositon;					// 道具的最后中断端的位置
		RecordEndPropRotation = Vector3.zero;						// 道具的最后中断端的角度

		// Most methods below use these lists without null checks, so InitData must run before
		// them; ClearSection and RecycleAll check for null.
		mListRoad = new List<GameObject>();							// 路面轨道队列
		
		mListProp = new List<ItemBase>();							// 道具队列
		mListCreateProp = new List<GameObject>();					// 本次创建的道具队列
		mListBullet = new List<GameObject>();						// 子弹队列

		mAroundRemoveProp = new List<ItemBase>();					// 临时环绕已屏蔽的物体 当前的附近道具被屏蔽队列 记录在此
		mPreAroundRemoveProp = new List<ItemBase>();				// 临时环绕已屏蔽的物体 上一次一次屏蔽队列

		mRemoveProp = new List<ItemBase>();							// 临时已屏蔽的物体 当前屏蔽队列 记录在此
		mPreRemoveProp = new List<ItemBase>();						// 临时已屏蔽的物体 上一次一次屏蔽队列
		mRemoveBullet = new List<GameObject>();						// 临时已屏蔽的子弹物体当前屏蔽队列记录在此
		mPreRemoveBullet = new List<GameObject>();					// 临时已屏蔽的子弹物体上一次一次屏蔽队列

		mQueueRoad = new Queue<GameObject>();
	}

	public void SetMode( SectionLogicMode mode )
	{
		SLMode = mode;
	}

	/// <summary>
	/// 初始化开始路面处理
	/// </summary>
	public void InitRoadProp()
	{
		// Props go first so they are anchored at the road end before RoadLogic appends the next
		// road; see PropLogic.
		PropLogic();
		RoadLogic();
	}
	
	/// <summary>
	/// 初始化开始路面处理
	/// </summary>
	public void InitRoadProp_Point()
	{
		// Point mode seeds three road units, each call also laying props at the current end; on a
		// fresh queue, the recycle check in RoadLogic_NextRoad stays idle until a fourth road is
		// added.
		RoadLogic_NextRoad();
		RoadLogic_NextRoad();
		RoadLogic_NextRoad();
	}

	/// <summary>
	/// 初始化预处理
	/// </summary>
	public void InitThirdRoadStep()
	{
		Init_Before_Opt();
	}

	/// <summary>
	/// Lays out the fixed unit list stored under key "1": entries whose CID sorts before
	/// RoadDetailMaxID become roads at their own stored pose, and all others, including a CID equal
	/// to it, become props at their stored position. These roads leave RecordEndRoadPosition and
	/// the unit cursors alone, but they still count toward curRoadCount and the MaxRoadCount limit.
	/// </summary>
	public void Init_Before_Opt()
	{
		UnitInfoDetail uid = SectionData.Instance.MainUnitInfoScene["1"];
		foreach( UnitInfoData uinfod in uid.Data )
		{
			UnitInfoData uinfo = uinfod;
			uinfo.Init();
			if( System.String.Compare( uinfo.CID, GameEditorData.RoadDetailMaxID ) < 0 )
			{
				CreateSingleUnitPath_Road( uinfo.CID, SectionData.Instance.GetUnitPathScene_Path( uinfo.CID ), 
				                          uinfo.BaseData,uinfo.GetPosition(), uinfo.GetRotation(), uinfo.GetScale() );
			}
			else
			{
				AddProp(uinfo.CID, SectionData.Instance.GetUnitPathScene_Path( uinfo.CID ), uinfo.GetPosition() );
			}
		}
	}

	/// <summary>
	/// Fills the prop pool for each path entry whose key sorts at or after RoadDetailMaxID and
	/// whose Amo parses to a positive integer, calling PreloadProp with a count of 5; Amo must be a
	/// valid integer string or int.Parse throws.
	/// </summary>
	public void Init_Before_Props()
	{
		Dictionary<string, UnitPathData> udsd = SectionData.Instance.UnitPathScene;
		foreach(KeyValuePair< string, UnitPathData> kvp in udsd )
		{
			if( System.String.Compare( kvp.Key, GameEditorData.RoadDetailMaxID) >= 0 )
			{
				int amo = int.Parse( kvp.Value.Amo );
				if( amo > 0 )
				{
					PreloadProp( kvp.Key, kvp.Value.Path, 5 );
				}
			}
		}
	}
	
	/// <summary>
	/// 初始化开始路面处理
	/// </summary>
	public void InitRoadPropStep()
	{
		// Runs one prop-then-road step, in the same order as InitRoadProp.
		PropLogic();
		RoadLogic();
	}

	/// <summary>
	/// 预加载路面
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="path">Path.</param>
	public void PreloadRoad(string name, string path, int count = 5)
	{
		// Spawns through the road pool with the given count, then hands the returned instance
		// straight back with DespawnRoad.
		GameObject go = GameSpawnManager.Instance.SpawnRoad( name, path, count ).gameObject;
		if(null == go ) return;
		GameSpawnManager.Instance.DespawnRoad( go );
	}

	/// <summary>
	/// 预加载物体
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="path">Path.</param>
	public void PreloadProp(string name, string path, int count = 1)
	{
		// Same spawn-then-despawn pattern as PreloadRoad, using the prop pool.
		GameObject go = GameSpawnManager.Instance.SpawnProp( name, path, count ).gameObject;
		if(null == go ) return;
		GameSpawnManager.Instance.DespawnProp( go );
	}

	/// <summary>
	/// 确定单位板块参数
	/// </summary>
	public void SectionUpdate(Vector3 pos, int state)
	{
		// After RecycleAll nothing here runs, including a pending z shift in ResetRoadPropData.
		if(RecycleAllFlag) return;

		RolePosition = pos;
		RoleState = state;

		// Prop and bullet updates run before the removal checks in PropLogic and BulletLogic. An
		// object deactivated by its own update is therefore collected later in the same call; for
		// props this happens only outside point mode.
		PropAnimation();

		BulletLogic();

		// In point mode (UseMode 1) no streaming or distance-based prop and road recycling happens
		// here; new roads come from RoadLogic_NextRoad.
		if( SceneSectionManager.Instance.UseMode == 1 )
		{
		}else
		{
			PropLogic();
			RoadLogic();
		}

		// Applied last, so the z shift also moves objects created earlier in this call.
		ResetRoadPropData();
	}

	/// <summary>
	/// 清除单位板块参数
	/// </summary>
	public void ClearSection()
	{
		// Only empties the bookkeeping lists and the queue; tracked objects are not despawned
		// here. The null checks allow calling it before InitData.
		if(null != mListRoad) mListRoad.Clear();
		if(null != mListProp) mListProp.Clear();
		if(null != mListBullet) mListBullet.Clear();

		if(null != mAroundRemoveProp) mAroundRemoveProp.Clear();
		if(null != mPreAroundRemoveProp) mPreAroundRemoveProp.Clear();

		if(null != mRemoveProp) mRemoveProp.Clear();
		if(null != mPreRemoveProp) mPreRemoveProp.Clear();
		if(null != mRemoveBullet) mRemoveBullet.Clear();
		if(null != mPreRemoveBullet) mPreRemoveBullet.Clear();

		if( null != mQueueRoad ) mQueueRoad.Clear();
	}

	/// <summary>
	/// 设置路面，道具的数据并重置位置
	/// </summary>
	/// <param name="minusZ">Y大值用基层对象进行统一的位置偏移值</param>
	public void ChangeRoadPropData(float minusZ)
	{
		// Only records the request; ResetRoadPropData applies it at the end of the next
		// SectionUpdate.
		ChangeSpaceDistanceFlag = true;
		ChangeSpaceDistance = minusZ;
	}

	/// <summary>
	/// 设置路面，道具的数据并重置位置
	/// </summary>
	public void ResetRoadPropData()
	{
		// Runs once per request because the flag is cleared before shifting. Example: with minusZ
		// 1000, a road at z 1130 moves to z 130 and the road end record moves by the same amount,
		// so the chain continues from the shifted end.
		if( ChangeSpaceDistanceFlag )
		{
			ChangeSpaceDistanceFlag = false;
			
			for(int i1=0;i1<mListProp.Count;i1++)
			{
				Vector3 p = mListProp[i1].transform.position;
				mListProp[i1].transform.position = new Vector3( p.x, p.y, p.z - ChangeSpaceDistance );
			}

			// Point-mode roads are shifted through mQueueRoad, other modes through mListRoad.
			if( SceneSectionManager.Instance.UseMode == 1 )
			{
				foreach( GameObject go in mQueueRoad )
				{
					Vector3 p = go.transform.position;
					go.transform.position = new Vector3( p.x, p.y, p.z - ChangeSpaceDistance );
				}
			}else
			{
				for(int i1=0;i1<mListRoad.Count;i1++)
				{
					Vector3 p = mListRoad[i1].transform.position;
					mListRoad[i1].transform.position = new Vector3( p.x, p.y, p.z - ChangeSpaceDistance );
				}
			}

			for(int i1=0;i1<mListBullet.Count;i1++)
			{
				Vector3 p = mListBullet[i1].transform.position;
				mListBullet[i1].transform.position = new Vector3( p.x, p.y, p.z - ChangeSpaceDistance );
			}

			// RecordEndPropPosition is not shifted because PropLogic and RoadLogic_NextRoad copy
			// it from RecordEndRoadPosition before each use.
			Vector3 rp = RecordEndRoadPosition;
			RecordEndRoadPosition = new Vector3( rp.x, rp.y, rp.z - ChangeSpaceDistance );
		}
	}
	
	/// <summary>
	/// 创造Perfab folder标记，items分段
	/// </summary>
	/// <param name="key">Key.</param>
	public void CreateProps(Vector3 pos, string key)
	{
		// Only entries whose CID sorts after RoadDetailMaxID are spawned, each offset by pos; road
		// entries and a CID equal to it are skipped.
		List<UnitInfoData> uid = SectionData.Instance.GetUnitInfoDetail_Key( key ).Data;
		foreach(UnitInfoData uinfo in uid )
		{
			if( System.String.Compare( uinfo.CID, GameEditorData.RoadDetailMaxID) > 0 )
			{
				uinfo.Init();
				CreateUnitPath_Prop(uinfo.CID, SectionData.Instance.GetUnitPathScene_Path( uinfo.CID ), 
				                    uinfo.BaseData, uinfo.GetPosition(), uinfo.GetRotation(), uinfo.GetScale(), pos );
			}
		}
	}


	/// <summary>
	/// 生成额外的物件
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="path">Path.</param>
	/// <param name="pos">Position.</param>
	public Transform AddProp(string name, string path, Vector3 pos)
	{
		// Uses BaseData "0", zero rotation and unit scale, so pos alone places the prop; it joins
		// mListProp and is updated and recycled like streamed props.
		return CreateUnitPath_Prop( name, path, "0", Vector3.zero, Vector3.zero, Vector3.one, pos, null );
	}

	/// <summary>
	/// 生成额外的子弹
	/// </summary>
	/// <returns>The bullet.</returns>
	/// <param name="name">Name.</param>
	/// <param name="path">Path.</param>
	/// <param name="pos">Position.</param>
	public Transform AddBullet(string name, string path, Vector3 pos)
	{
		// The bullet joins mListBullet, so BulletLogic updates it and recycles it once it leaves
		// the camera area.
		return CreateUnit_Bullet( name, path, "0", Vector3.zero, Vector3.zero, Vector3.one, pos);
	}

	/// <summary>
	/// 回收区块所有过渡对象
	/// </summary>
	public void RecycleAll()
	{
		RecycleAllFlag = true;
		
		// Objects are copied into snapshot lists first, so the source lists can be modified while
		// the loops recycle them.
		List<GameObject> rag = new List<GameObject>();
		List<GameObject> rcg = new List<GameObject>();
		List<GameObject> bbg = new List<GameObject>();
		List<GameObject> trag = new List<GameObject>();
		List<GameObject> trcg = new List<GameObject>();
		List<GameObject> tbbg = new List<GameObject>();

		if( null != mListProp )
		{
			for(int i1=0;i1<mListProp.Count;i1++)
			{
				rag.Add( mListProp[i1].gameObject );
			}
		}
		if( null != rag && rag.Count > 0 )
		{
			trag = rag;
			for(int i1=0;i1<trag.Count;i1++)
			{
				// RemovePropItem drops the prop from mListProp before it goes back to the pool.
				RemovePropItem( trag[i1] );
				RecycleProp( trag[i1] );
			}
			rag.Clear();
		}
		
		// In point mode roads are recycled by draining mQueueRoad; otherwise they are removed from
		// mListRoad one by one.
		if( SceneSectionManager.Instance.UseMode == 1 )
		{
			if(null != mQueueRoad && mQueueRoad.Count > 0 )
			{
				int count = mQueueRoad.Count;
				for(int i=0;i<count;i++)
				{
					GameObject go = mQueueRoad.Dequeue();
					RecycleRoad( go );
				}
				mQueueRoad.Clear();
			}
		}else
		{
			if( null != mListRoad )
			{
				for(int i1=0;i1<mListRoad.Count;i1++)
				{
					rcg.Add( mListRoad[i1] );
				}
			}
			if( null != rcg && rcg.Count > 0 )
			{
				trcg = rcg;
				for(int i1=0;i1<trcg.Count;i1++)
				{
					mListRoad.Remove( trcg[i1] );
					RecycleRoad( trcg[i1] );
				}
				rcg.Clear();
			}
		}

		if( null != mListBullet )
		{
			for(int i1=0;i1<mListBullet.Count;i1++)
			{
				bbg.Add( mListBullet[i1] );
			}
		}
		if( null != bbg && bbg.Count > 0 )
		{
			tbbg = bbg;
			for(int i1=0;i1<tbbg.Count;i1++)
			{
				mListBullet.Remove( tbbg[i1] );
				RecycleBullet( tbbg[i1] );
			}
			bbg.Clear();
		}
	}

	
	/// <summary>
	/// Drives each prop's per-frame update with the role's position and state and the current level
	/// index.
	/// </summary>
	void PropAnimation()
	{
		for(int i=0;i<mListProp.Count;i++)
		{
			mListProp[i].UpdateSectionState( Time.deltaTime, RolePosition, RoleState, curLevelList );
		}
	}

	/// <summary>
	/// Deactivates the object before untracking and despawning it; an object without ItemBase is
	/// still despawned.
	/// </summary>
	public void PropRecycle( GameObject go )
	{
		go.SetActive( false );
		RemovePropItem( go );
		RecycleProp( go );
	}

	/// <summary>
	/// Does nothing when the object has no ItemBase or it is not tracked, so repeated calls are
	/// harmless.
	/// </summary>
	void RemovePropItem( GameObject go )
	{
		ItemBase ib = go.GetComponent<ItemBase>();
		
		if( null != ib && mListProp.Contains( ib ) )
		{
			mListProp.Remove( ib );
		}
	}

	/// <summary>
	/// 道具逻辑
	/// </summary>
	void PropLogic()
	{
		// Props for a road ID are generated when curRoadIDList catches up with curPropIDList.
		// Trace with PropFilterCount 0: after a reset, ID 0's props are laid and curPropIDList
		// becomes 1. While ID 0's roads are placed, 1 <= 0 fails. Once UpRoadIDList moves to ID 1,
		// 1 <= 1 holds, and ID 1's props are laid at the end of ID 0's last road, just before
		// RoadLogic places ID 1's first road.
		if(  curPropIDList <= curRoadIDList || ResetRoadIDList )		// 如果正常逻辑模式下 prop id 小于 road id ，则继续加载树 ，此条件比较条件可修改 
		{															// 如果RoadID 与 PropID 表示差距超过3个，道具往前移进，则需要改动此参数
			if( ResetRoadIDList )
			{
				ResetRoadIDList = false;
				curPropIDList = 0;
			}
			
			// The road end at this moment is where the next road will start, so the props are
			// anchored there.
			RecordEndPropPosition = RecordEndRoadPosition;

			UnitInfoDetail uid;
			if( RoadIDSceneDList != string.Empty )
			{
				uid = SectionData.Instance.GetUnitInfoDetail_Split( RoadIDSceneDList, curRoadIDList );
			}else
			{
				uid = SectionData.Instance.GetUnitInfoDetail( curLevelList, curRoadIDList );
			}
				
			PropUnitInfoData( uid );
			// With PropFilterCount 1, curPropIDList jumps from 0 to 2 after ID 0, so ID 1 gets no
			// props from this branch and ID 2 does.
			curPropIDList = curPropIDList + 1 + PropFilterCount;
		}
			
		for(int i=0,len=mListProp.Count;i<len;i++)			// 控制添加到移除队列
		{
			// Props more than ClearPropsDis (50) behind the role on z, or already inactive, are
			// collected. Example: a role at z 200 gives a threshold of 150, so a prop at z 149 is
			// removed and one at z 151 stays.
			if(RolePosition.z-ClearPropsDis > mListProp[i].transform.position.z ||
			    !mListProp[i].gameObject.activeSelf)
			{
				mRemoveProp.Add( mListProp[i] );
			}
		}
			
		if( null != mRemoveProp && mRemoveProp.Count > 0 )
		{
			// mPreRemoveProp becomes the same list object, not a copy; every removal finishes
			// before Clear empties it under both names.
			mPreRemoveProp = mRemoveProp;
			for( int i=0,len=mPreRemoveProp.Count;i<len;i++ )
			{
				mListProp.Remove( mPreRemoveProp[i] );
				RecycleProp( mPreRemoveProp[i].gameObject );
			}
			mRemoveProp.Clear();
		}
			
		// Props that ClearAroundProps queued outside point mode are recycled here.
		if( null != mAroundRemoveProp && mAroundRemoveProp.Count > 0 )
		{
			mPreAroundRemoveProp = mAroundRemoveProp;
			for(int i=0;i<mPreAroundRemoveProp.Count;i++)
			{
				mListProp.Remove( mPreAroundRemoveProp[i] );
				RecycleProp( mPreAroundRemoveProp[i].gameObject );
			}
			mAroundRemoveProp.Clear();
		}
	}	

	/// <summary>
	/// 清除范围内的道具
	/// </summary>
	/// <param name="pos">Position.</param>
	/// <param name="x">The x coordinate.</param>
	public void ClearAroundProps(Vector3 pos, float x)
	{
		// Point mode clears leftovers and recycles matches at once, because PropLogic does not run
		// per frame there; other modes leave the matches for PropLogic.
		if( SceneSectionManager.Instance.UseMode == 1 )
		{
			mAroundRemoveProp.Clear();
		}

		for(int i=0,len=mListProp.Count;i<len;i++)			// 控制添加到移除队列
		{
			// Matches props whose z lies strictly within x of pos and whose ClearOut is set; x and
			// y positions are ignored. Example: pos z 100 and x 10 match a prop at z 95 but not
			// one at z 110.
			if( Mathf.Abs( pos.z - mListProp[i].transform.position.z ) < x &&
			   mListProp[i].ClearOut )
			{
				mAroundRemoveProp.Add( mListProp[i] );
			}
		}

		if( SceneSectionManager.Instance.UseMode == 1 )
		{
			for( int i=0,len=mAroundRemoveProp.Count;i<len;i++ )
			{
				// PropRecycle alters mListProp, not mAroundRemoveProp, so this loop's bound stays
				// valid.
				PropRecycle( mAroundRemoveProp[i].gameObject );
			}
		}
	}

	/// <summary>
	/// 将具体unit更新为Prop
	/// </summary>
	void PropUnitInfoData(UnitInfoDetail _uiDetail)
	{
		// Plain entries are placed at their stored position plus RecordEndPropPosition; entries
		// that do not sort after RoadDetailMaxID are left to the road path.
		List<UnitInfoData> uniformData = _uiDetail.Data;
		for(int i=0,len1=uniformData.Count;i<len1;i++)
		{
			if( System.String.Compare( uniformData[i].CID, GameEditorData.RoadDetailMaxID) > 0 )
			{
				uniformData[i].Init();
				CreateUnitPath_Prop(uniformData[i].CID, SectionData.Instance.GetUnitPathScene_Path( uniformData[i].CID ), 
				                    uniformData[i].BaseData, uniformData[i].GetPosition(), uniformData[i].GetRotation(), uniformData[i].GetScale(), RecordEndPropPosition );
			}
		}
				
		List<UnitInfoDataGroup> uniformData_1 = _uiDetail.DataGroup;
		for(int i=0,len=uniformData_1.Count; i < len; i++)
		{
			uniformData_1[i].Init();
			// A temporary root carries the group's pose, shifted by RecordEndPropPosition, so each
			// member's stored local pose is composed with it.
			GameObject go = new GameObject( string.Empty );
			go.transform.localPosition = uniformData_1[i].GetPosition();
			go.transform.localEulerAngles = uniformData_1[i].GetRotation();
			go.transform.localScale = uniformData_1[i].GetScale();
			go.transform.localPosition += RecordEndPropPosition;
			
			List<UnitInfoData> groupData = uniformData_1[i].Data;

			for( int i1 = 0, len2 = groupData.Count; i1 < len2; i1++)
			{
				if( System.String.Compare( groupData[i1].CID, GameEditorData.RoadDetailMaxID) > 0 )
				{
					groupData[i1].Init();
					CreateUnitPath_Prop(groupData[i1].CID, SectionData.Instance.GetUnitPathScene_Path( groupData[i1].CID ), 
					                    groupData[i1].BaseData, groupData[i1].GetPosition(), groupData[i1].GetRotation(), groupData[i1].GetScale(), RecordEndPropPosition, go.transform );
				}
			}
			// Members were moved back to their own parents in CreateUnitPath_Prop, so destroying
			// the temporary root removes only itself; Unity destroys it at the end of the frame.
			GameObject.Destroy( go );
		}
	}

	/// <summary>
	/// 生产Prop对象
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="path">Path.</param>
	/// <param name="BaseData">Base data.</param>
	/// <param name="position">Position.</param>
	/// <param name="rotation">Rotation.</param>
	/// <param name="scale">Scale.</param>
	/// <param name="_tfRelatively">_tf relatively.</param>
	private Transform CreateUnitPath_Prop( string name, string path, string BaseData, Vector3 position, Vector3 rotation, Vector3 scale, Vector3 relativePos, Transform _tfRelatively = null )
	{
		Transform tfProp = GameSpawnManager.Instance.SpawnProp( name, path, 1 );		// 初始化预设体
		
		if( _tfRelatively != null )
		{
			// Parents the prop under the group root to set its local pose, then returns it to its
			// original parent. SetParent keeps the world pose by default, so the group's transform
			// stays baked into the prop.
			Transform ptf = tfProp.parent;
			tfProp.SetParent( _tfRelatively );
			tfProp.localPosition = position;
			tfProp.localEulerAngles = rotation;
			tfProp.localScale = scale;
			
			tfProp.SetParent( ptf );
			
		}else
		{
			// Without a group, the stored position plus the offset is written as a local position
			// under whatever parent the spawned prop has.
			tfProp.localPosition = position + relativePos;
			tfProp.localEulerAngles = rotation;
			tfProp.localScale = scale;
		}

		if( SceneSectionManager.Instance.UseMode == 1 )	// 开启点探索模式
		{
			// Collected so RoadLogic_NextRoad can call SetGroundFlag on each prop created since
			// its previous call.
			mListCreateProp.Add( tfProp.gameObject );	// 为后续的消除物提供初始化地面信息
		}

		// The spawned prefab must carry BaseBase and ItemBase; ItemBase.Init runs after the prop
		// has its BaseData and is in mListProp.
		tfProp.GetComponent<BaseBase>().BaseData = BaseData;
		ItemBase ib = tfProp.GetComponent<ItemBase>();
		mListProp.Add( ib );
		ib.Init();

		return tfProp;
	}
	
	/// <summary>
	/// 回收暂时屏蔽的Gameobject对象
	/// </summary>
	/// <param name="go">Go.</param>
	private void RecycleProp(GameObject go)
	{
		if( go == null )
		{
			return;
		}
		
		GameSpawnManager.Instance.DespawnProp(go);
	}

	/// <summary>
	/// 路面逻辑
	/// </summary>
	void RoadLogic()
	{
		// At most one road is created per call while fewer than MaxRoadCount (4) are live; the
		// entry is picked by curRoadUnitList within the current road ID.
		if( curRoadCount < MaxRoadCount )			// 控制创建路面还是什么 现在是默认创建 4段路面
		{
			UnitInfoDetail uid;
			if( !string.IsNullOrEmpty( RoadIDSceneDList ) )
			{
				uid = SectionData.Instance.GetUnitInfoDetail_Split( RoadIDSceneDList, curRoadIDList );
			}else
			{
				uid = SectionData.Instance.GetUnitInfoDetail( curLevelList, curRoadIDList );
			}
			RoadUnitInfoData( uid );
		}
		
		// Only the first road more than ClearRoadDis (130) behind the role, or inactive, is
		// recycled per call. Example: with the role at z 300, a road at z 169 qualifies and one at
		// z 171 does not.
		for(int i=0,len=mListRoad.Count;i<len;i++)
		{
			if(RolePosition.z-ClearRoadDis > mListRoad[i].transform.position.z ||
			   !mListRoad[i].activeSelf )
			{
				mRemoveRoadObj = mListRoad[i];
				break;
			}
		}
		
		if( mRemoveRoadObj != null )
		{
			mListRoad.Remove( mRemoveRoadObj );
			RecycleRoad( mRemoveRoadObj );
			mRemoveRoadObj = null;
			// Frees a slot so that a later RoadLogic call can create a road again.
			curRoadCount--;
		}
	}

	/// <summary>
	/// 将Unit更新为Road
	/// </summary>
	/// <param name="_uiDetail">_ui detail.</param>
	void RoadUnitInfoData(UnitInfoDetail _uiDetail)
	{
		// Takes only the entry at curRoadUnitList. It becomes a road only if its CID sorts before
		// RoadDetailMaxID, and only then do the cursors advance.
		UnitInfoData uniformData = _uiDetail.Data[curRoadUnitList];
		if( System.String.Compare( uniformData.CID, GameEditorData.RoadDetailMaxID) < 0 )
		{
			uniformData.Init();
			CreateUnitPath_Road(uniformData.CID, SectionData.Instance.GetUnitPathScene_Path( uniformData.CID ), 
			                    uniformData.BaseData,uniformData.GetPosition(), uniformData.GetRotation(), uniformData.GetScale() );
		}
	}

	/// <summary>
	/// 创建Road对象
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="path">Path.</param>
	/// <param name="BaseData">Base data.</param>
	/// <param name="position">Position.</param>
	/// <param name="rotation">Rotation.</param>
	/// <param name="scale">Scale.</param>
	void CreateUnitPath_Road(string name, string path, string BaseData, Vector3 position, Vector3 rotation, Vector3 scale)
	{
		Transform tfRoad = GameSpawnManager.Instance.SpawnRoad( name, path, 1 );
		// EndPoint's world position is read before the road is moved onto the chain end, and that
		// vector is added to the end record afterwards.
		Vector3 roadChildEndPos = tfRoad.FindChild("Point/EndPoint").position;				// road 的前后节点的偏移差值，用作于循环

		tfRoad.position = RecordEndRoadPosition;
		tfRoad.eulerAngles = rotation;
		tfRoad.localScale = scale;

		tfRoad.GetComponent<BaseBase>().BaseData = BaseData;
		
		tfRoad.GetComponent<RoadBase>().Init( SkyBoxLogic.Instance.GetSkyStyle() );
		
		// Example: an end record of (0, h, -10) and an EndPoint read as (0, 0, 60) give (0, h, 50)
		// as the next road's start.
		RecordEndRoadPosition += roadChildEndPos;		// 最后的中断位置的偏移距离，用作下次循环的开始位置

		curRoadCount++;
		mListRoad.Add( tfRoad.gameObject );

		if( SceneSectionManager.Instance.UseMode == 1 )
		{
			mQueueRoad.Enqueue( tfRoad.gameObject );
		}

		// Advancing after each placed road lets UpRoadUnitList roll over into the next road ID or
		// level.
		UpRoadUnitList();
	}

	/// <summary>
	/// 创建单独的Road对象
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="path">Path.</param>
	/// <param name="BaseData">Base data.</param>
	/// <param name="position">Position.</param>
	/// <param name="rotation">Rotation.</param>
	/// <param name="scale">Scale.</param>
	void CreateSingleUnitPath_Road(string name, string path, string BaseData, Vector3 position, Vector3 rotation, Vector3 scale)
	{
		Transform tfRoad = GameSpawnManager.Instance.SpawnRoad( name, path, 1 );
		// Uses the entry's own position and leaves RecordEndRoadPosition and the cursors alone,
		// yet still counts toward curRoadCount.
		tfRoad.position = position;
		tfRoad.eulerAngles = rotation;
		tfRoad.localScale = scale;
		
		tfRoad.GetComponent<BaseBase>().BaseData = BaseData;
		
		tfRoad.GetComponent<RoadBase>().Init( SkyBoxLogic.Instance.GetSkyStyle() );
		
		curRoadCount++;
		mListRoad.Add( tfRoad.gameObject );

		if( SceneSectionManager.Instance.UseMode == 1 )
		{
			mQueueRoad.Enqueue( tfRoad.gameObject );
		}
	}
	/// <summary>
	/// 回收单个的Road对象
	/// </summary>
	/// <param name="go">Go.</param>
	public void RecycleRoad(GameObject go)
	{
		// Null objects are ignored; otherwise the road returns to the road pool.
		if( go == null )
		{
			return;
		}
		
		GameSpawnManager.Instance.DespawnRoad(go);
	}

	public void RoadLogic_NextRoad()
	{
		// Each call anchors props at the current road end and lays them before appending one road
		// unit, so the props sit at that road's start.
		RecordEndPropPosition = RecordEndRoadPosition;

		UnitInfoDetail uid;
		if( RoadIDSceneDList != string.Empty )
		{
			uid = SectionData.Instance.GetUnitInfoDetail_Split( RoadIDSceneDList, curRoadIDList );
		}else
		{
			uid = SectionData.Instance.GetUnitInfoDetail( curLevelList, curRoadIDList );
		}

		PropUnitInfoData( uid );

		RoadUnitInfoData( uid );

		// Props created since the last call get SetGroundFlag now that their road exists; the list
		// is then emptied.
		foreach(GameObject go in mListCreateProp )
		{
			ItemBase ib = go.GetComponent<ItemBase>();
			if( ib != null ) ib.SetGroundFlag();
		}
		mListCreateProp.Clear();
		
		// Once more than three roads are queued, the oldest is dequeued and recycled, one per
		// call.
		if( mQueueRoad.Count > 3 )
		{
			GameObject go = mQueueRoad.Dequeue();
			RecycleRoad( go );
		}
	}

	/// <summary>
	/// 子弹逻辑
	/// </summary>
	void BulletLogic()
	{
		// Without a PlaneCamera, bullets are neither updated nor recycled this frame.
		if( PlaneCamera.Instance == null  )
		{
			return;
		}

		for(int i=0;i<mListBullet.Count;i++)
		{
			// Every bullet must carry ItemBase.
			ItemBase ib = mListBullet[i].GetComponent<ItemBase>();
			ib.UpdateSectionState( Time.deltaTime, RolePosition, RoleState, curLevelList );
		}
		
		Vector3 cp = PlaneCamera.Instance.transform.position;
		foreach( GameObject go in mListBullet )
		{
			Vector3 p = go.transform.position;
			// Bullets outside a square reaching 40 units from the camera on x and z, or inactive,
			// are collected. Example: a camera at z 100 keeps bullets from z 60 to z 140, and a
			// bullet at z 141 is removed.
			if(p.x > cp.x + CameraXOff|| p.x < cp.x - CameraXOff || p.z > cp.z + CameraZOff|| p.z < cp.z - CameraZOff || !go.activeSelf)
			{
				mRemoveBullet.Add( go );
			}
		}

		if( null != mRemoveBullet && mRemoveBullet.Count > 0 )
		{
			// As in PropLogic, both names refer to one list until Clear empties it.
			mPreRemoveBullet = mRemoveBullet;
			foreach( GameObject go in mPreRemoveBullet )
			{
				mListBullet.Remove( go );
				RecycleBullet( go );
			}
			mRemoveBullet.Clear();
		}
	}

	/// <summary>
	/// 创建子弹
	/// </summary>
	/// <returns>The unit_ trap.</returns>
	/// <param name="name">Name.</param>
	/// <param name="path">Path.</param>
	/// <param name="BaseData">Base data.</param>
	/// <param name="position">Position.</param>
	/// <param name="rotation">Rotation.</param>
	/// <param name="scale">Scale.</param>
	private Transform CreateUnit_Bullet( string name, string path, string BaseData, Vector3 position, Vector3 rotation, Vector3 scale, Vector3 relativePos )
	{
		// Bullets use the Pool1 pool rather than the prop or road pools, and their position is set
		// in world space.
		Transform tfbullet = GameSpawnManager.Instance.SpawnPool1( name, path, 1 );		// 初始化预设体

		tfbullet.position = position + relativePos;
		tfbullet.eulerAngles = rotation;
		tfbullet.localScale = scale;
		
		mListBullet.Add( tfbullet.gameObject );		// 加入轨道队列
		
		tfbullet.GetComponent<BaseBase>().BaseData = BaseData;
		tfbullet.GetComponent<ItemBase>().Init();
		
		return tfbullet;
	}
	
	/// <summary>
	/// 回收暂时冰冻的Bullet对象
	/// </summary>
	/// <param name="go">Go.</param>
	private void RecycleBullet( GameObject go )
	{
		if( go == null )
		{
			return;
		}

		GameSpawnManager.Instance.DespawnPool1(go);
	}
	
	/// <summary>
	/// 更新区块数据
	/// </summary>
	void UpSectionData()
	{
		// Restarts at the first unit of the first road ID and at the start of the chain.
		curRoadIDList = 0;		// 首次加载为0
		curRoadUnitList = 0;	// 每次路面批次中的跳转归零
		curRoadIDChain = 0;
	}

	void RepeatSectionData()
	{
		// curRoadIDChain is passed by ref so SectionData can update it for the next repeat; the
		// returned '|'-separated list then drives lookups through GetUnitInfoDetail_Split.
		RoadIDSceneDList = SectionData.Instance.GetLevelFilter_RoadIDScene_Chain( curLevelList, ref curRoadIDChain );
		curRoadIDList = 0;
		curRoadUnitList = 0;
	}
	
	void NextSectionData()
	{
		// Clearing the list sends lookups back to per-level data for the new curLevelList.
		RoadIDSceneDList = string.Empty;
		SectionData.Instance.UpSectionPlayerData();
		curLevelList++;
		UpSectionData();
	}
	
	void EndlessSection()
	{
		SectionData.Instance.UpSectionPlayerData();
		// Past the last level scene, play restarts at level 1 with fresh cursors.
		curLevelList = 1;
		UpSectionData();
	}

	/// <summary>
	/// 更新关卡数据
	/// </summary>
	void UpLevelList()
	{
		// Called once the current level's last road ID is done. Example: with 3 level scenes,
		// levels 0 to 2 follow their RoadMode, and once curLevelList reaches 3, EndlessSection
		// sends play back to level 1. A RoadMode outside the enum changes nothing.
		if( curLevelList < SectionData.Instance.GetLevelSceneCount() )
		{
			switch( (RoadMode)SectionData.Instance.GetRoadMode( curLevelList ) )
			{
			case RoadMode.Normal:
				NextSectionData();
				break;
			case RoadMode.TaskCycle:
				// The finish point is cleared before moving on, so the next TaskCycle level does
				// not see it.
				if( RoadCalManager.Instance.GetFinishPoint() )
				{
					RoadCalManager.Instance.CleanFinishPoint();
					NextSectionData();
				}else
				{
					RepeatSectionData();
				}
				break;
			default:
				break;
			}
		}else
		{
			EndlessSection();
		}
		
	}

	/// <summary>
	/// Ups the road I dlist.
	/// </summary>
	void UpRoadIDList()
	{
		int count;
		if( !string.IsNullOrEmpty( RoadIDSceneDList ) )
		{
			// A scene list's count is its number of '|'-separated IDs; for example "a|b|c" gives
			// 3.
			count = RoadIDSceneDList.Split('|').Length;
		}else
		{
			count = SectionData.Instance.GetRoadIDListCount( curLevelList );
		}

		// With 3 IDs, indices 0 and 1 step forward and reset the unit index; at 2 the level
		// advances instead.
		if( curRoadIDList < count - 1)
		{
			curRoadIDList++;
			curRoadUnitList = 0;
		}else
		{
			UpLevelList();
			// Set after UpLevelList so that the next PropLogic restarts curPropIDList for the new
			// cursors.
			ResetRoadIDList = true;
		}
	}
	
	/// <summary>
	/// 更新具体单位的数据
	/// </summary>
	void UpRoadUnitList()
	{

		UnitInfoDetail uid;
		if( RoadIDSceneDList != string.Empty )
		{
			uid = SectionData.Instance.GetUnitInfoDetail_Split( RoadIDSceneDList, curRoadIDList );
		}else
		{
			uid = SectionData.Instance.GetUnitInfoDetail( curLevelList, curRoadIDList );
		}
	
		uid.GetUnitList();

		// The current road ID's road units are walked in order, and the last one hands over to
		// UpRoadIDList. Example: with 2 road units, index 0 steps to 1, then 1 rolls over.
		if( curRoadUnitList < uid.GetRoadList().Count - 1 )
		{
			curRoadUnitList++;
		}else
		{
			UpRoadIDList();
		}
	}

}
