//光照贴图编号
public enum LightMapID
{
    PkCity_01 = 0,
    PkCity_02 = 1,
    PkCity_03 = 2,
    PkCity_04 = 3,
    PkCity_05 = 4,
    PkCity_06 = 5,
    PkCity_07 = 6,
    PkCity_08 = 7,
    PkCity_09 = 8,
    PkHBCZ_01 = 9,
    PkHBCZ_02 = 10,
    PkHBCZ_03 = 11,
    PkHBCZ_04 = 12,
    PkHBCZ_05 = 13,
    PkHBCZ_06 = 14,
    PkHBCZ_07 = 15,
    /// <summary>
    /// PkHBCZ_09 takes 16 right after PkHBCZ_07, so there is no PkHBCZ_08 member.
    /// </summary>
    PkHBCZ_09 = 16,
    PkHBCZ_10 = 17,
    RoadNormal_18 = 18,
    RoadNormal_19 = 19,
    RoadNormal_20 = 20,
    /// <summary>
    /// RoadNormal jumps to 100, well past the 0 to 20 range of the numbered maps.
    /// </summary>
    RoadNormal = 100,
}
