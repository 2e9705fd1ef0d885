/// <summary>
/// Plain holder for a role id and its struct, roof and plant prefab names.
/// </summary>
public class RoleHouseBase
{
    public string pRoldId { set; get; }
    public string pStructPrefabName { set; get; }
    public string pRoofPrefabName { set; get; }
    public string pPlantPrefabName { set; get; }
}
