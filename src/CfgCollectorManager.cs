/*
 * Builds the editor lookup tables in the constructor. Each Editor XML file is read row by row
 * through ConfigXmlReader and filed under its string ID. Road rows also split their chain text
 * into a list, robot actions gather into one list per ID, and LoadUnitRoad sorts unit rows into
 * details and groups. The material and deform tables are not read here; they are the shared
 * ConfigDataT maps. In the single-row maps, a repeated ID keeps the last row read.
 */
using System.Collections.Generic;

/// <summary>
/// 编辑器数据表 (关卡, 路段, 单元, 路径, 机器人动作, 关口任务, 加载提示) 和材质/变形表的集合.
/// 编辑器表在创建时从 Data/XML/Editor/ 读出 (格式见 ConfigXmlReader), 以 ID 为 key.
/// </summary>
public class CfgCollectorManager : SingletonNoMono<CfgCollectorManager>
{
    private const string PATH = "Data/XML/Editor/";

    public Dictionary<string, LevelIDData> pLevelEditor = new Dictionary<string, LevelIDData>();
    public Dictionary<string, RoadIDData> pRoadIDEditor = new Dictionary<string, RoadIDData>();
    /// <summary>
    /// Only roads with a non-empty Chain get an entry here, so a missing key means the road has no
    /// chain.
    /// </summary>
    public Dictionary<string, List<string>> pRoadChainEditor = new Dictionary<string, List<string>>();
    public Dictionary<string, UnitInfoDetail> pUnitRoadEditor = new Dictionary<string, UnitInfoDetail>();
    public Dictionary<string, UnitInfoDetail> pMainUnitRoadEditor = new Dictionary<string, UnitInfoDetail>();
    public Dictionary<string, UnitPathData> pUnitPathEditor = new Dictionary<string, UnitPathData>();
    /// <summary>
    /// Keeps every action row of an ID in file order, where the other maps keep only one row per
    /// key.
    /// </summary>
    public Dictionary<string, List<RobotAction>> pUnitRobotEditor = new Dictionary<string, List<RobotAction>>();
    public Dictionary<string, TaskIDData> pTaskIDEditor = new Dictionary<string, TaskIDData>();
    public Dictionary<string, LoadTipData> pLoadTipEditor = new Dictionary<string, LoadTipData>();

    public Dictionary<int, MaterialData> pMaterialDataEditor;
    public Dictionary<int, ShaderDeformData> pShaderDeformDataEditor;
    public Dictionary<int, ShaderDeformGroup> pShaderDeformGroupEditor;

    public CfgCollectorManager()
    {
        foreach (LevelIDData data in ConfigXmlReader.ReadRows<LevelIDData>(PATH + "LevelID"))
        {
            pLevelEditor[data.ID] = data;
        }
        foreach (RoadIDData data in ConfigXmlReader.ReadRows<RoadIDData>(PATH + "RoadID"))
        {
            pRoadIDEditor[data.ID] = data;
            // For example, Chain "R1|R2|R3" gives the list R1, R2, R3, while an empty or missing
            // Chain adds nothing.
            if (!string.IsNullOrEmpty(data.Chain))
            {
                pRoadChainEditor[data.ID] = new List<string>(data.Chain.Split('|'));
            }
        }
        // The normal and main unit tables use the same loader but go into separate maps, so one ID
        // can hold different contents in each.
        LoadUnitRoad(PATH + "UnitRoad", PATH + "UnitGroup", pUnitRoadEditor);
        LoadUnitRoad(PATH + "MainUnitRoad", PATH + "MainUnitGroup", pMainUnitRoadEditor);
        foreach (UnitPathData data in ConfigXmlReader.ReadRows<UnitPathData>(PATH + "UnitPath"))
        {
            pUnitPathEditor[data.ID] = data;
        }
        foreach (RobotAction data in ConfigXmlReader.ReadRows<RobotAction>(PATH + "UnitRobot"))
        {
            if (!pUnitRobotEditor.ContainsKey(data.ID))
            {
                pUnitRobotEditor[data.ID] = new List<RobotAction>();
            }
            pUnitRobotEditor[data.ID].Add(data);
        }
        foreach (TaskIDData data in ConfigXmlReader.ReadRows<TaskIDData>(PATH + "TaskID"))
        {
            pTaskIDEditor[data.ID] = data;
        }
        foreach (LoadTipData data in ConfigXmlReader.ReadRows<LoadTipData>(PATH + "LoadTip"))
        {
            pLoadTipEditor[data.ID] = data;
        }

        // These are the same dictionary objects that ConfigDataT keeps, and each is read on its
        // first access, so a change made through either name shows in both.
        pMaterialDataEditor = ConfigDataT<MaterialData>.dataMap;
        pShaderDeformDataEditor = ConfigDataT<ShaderDeformData>.dataMap;
        pShaderDeformGroupEditor = ConfigDataT<ShaderDeformGroup>.dataMap;
    }

    /// <summary>
    /// 单元表: 每行一个路面或道具, 按 ID 归入 UnitInfoDetail; 有 Group 的归入同 ID 同组号的道具组
    /// </summary>
    private void LoadUnitRoad(string unitFile, string groupFile, Dictionary<string, UnitInfoDetail> map)
    {
        // Group rows are read before unit rows so that each grouped unit can find its group by the
        // key "ID/Group", for example "40010/2".
        Dictionary<string, UnitInfoDataGroup> groups = new Dictionary<string, UnitInfoDataGroup>();
        foreach (UnitInfoDataGroup group in ConfigXmlReader.ReadRows<UnitInfoDataGroup>(groupFile))
        {
            // A group is listed in its ID's detail even when that ID has no plain unit rows,
            // because GetDetail creates the detail on demand.
            GetDetail(map, group.ID).DataGroup.Add(group);
            // If two group rows share both ID and Group, both stay in DataGroup, but this key
            // points to the later one, so grouped units fill only that one.
            groups[group.ID + "/" + group.Group] = group;
        }
        foreach (UnitInfoData data in ConfigXmlReader.ReadRows<UnitInfoData>(unitFile))
        {
            if (string.IsNullOrEmpty(data.Group))
            {
                GetDetail(map, data.ID).Data.Add(data);
            }
            else
            {
                // A unit row whose ID and Group match no group row throws KeyNotFoundException
                // here, which ends the constructor.
                groups[data.ID + "/" + data.Group].Data.Add(data);
            }
        }
    }

    private UnitInfoDetail GetDetail(Dictionary<string, UnitInfoDetail> map, string id)
    {
        // Creates an empty detail the first time an ID is seen and returns that same instance
        // afterwards, so rows from both files collect in one place.
        if (!map.ContainsKey(id))
        {
            map[id] = new UnitInfoDetail();
        }
        return map[id];
    }

    // 光照贴图: 加载场景时分步调用 (LightMapID 各张). 光照贴图只用于渲染, 这里不渲染,
    // src 中也没有读光照贴图数据的代码, 所以各步没有要读的数据.
    public void InitLightMapData() { }
    public void InitLightMapDataStep1() { }
    public void InitLightMapDataStep2() { }
    public void InitLightMapDataStep3() { }
    public void InitLightMapDataStep4() { }
    public void InitLightMapDataStep5() { }
    public void InitLightMapDataStep6() { }
    public void InitLightMapDataStep7() { }
    public void InitLightMapDataStep8() { }
    public void InitLightMapDataStep9() { }
    public void InitLightMapDataStep10() { }
    public void InitLightMapDataStep11() { }
    public void InitLightMapDataStep12() { }
    public void InitLightMapDataStep13() { }
    public void InitLightMapDataStep14() { }
    public void InitLightMapDataStep15() { }
    public void InitLightMapDataStep16() { }
    public void InitLightMapDataStep17() { }
    public void InitLightMapDataStep18() { }
    public void InitLightMapDataStep19() { }
    public void InitLightMapDataStep19_1() { }
    public void InitLightMapDataStep20() { }
}
