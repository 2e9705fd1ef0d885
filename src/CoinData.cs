using UnityEngine;

/// <summary>
/// 金币相关信息
/// </summary>
public class CoinData:ConfigDataT<CoinData>
{
    public CoinData()
    {
    }

    /// <summary>
    /// 配置文件地址
    /// </summary>
    public static string fileName = "Data/xml/WuLinHdXML/CoinData";
    /// <summary>
    /// ID
    /// </summary>
		public int id
    {
        get;
        set;
    }

    /// <summary>
    /// 运动速度
    /// </summary>
		public float speed
    {
        get;
        set;
    }
    /// <summary>
    /// 起始点
    /// </summary>
		public float startDis
    {
        get;
        set;
    }
}

/// <summary>
/// 金币材质相关
/// </summary>
public class MaterialData : ConfigDataT<MaterialData>
{
    public MaterialData()
    {
    }

    /// <summary>
    /// 材质文件地址
    /// </summary>
    public static readonly string fileName = "Data/xml/WuLinHdXML/MaterialData";
    /// <summary>
    /// ID
    /// </summary>
		public int id
    {
        get;
        set;
    }

    /// <summary>
    /// 脚本
    /// </summary>
		public string ScriptData
    {
        get;
        set;
    }
}

/// <summary>
/// 金币变形
/// </summary>
public class ShaderDeformData : ConfigDataT<ShaderDeformData>
{
    public ShaderDeformData()
    {
    }

    public static readonly string fileName = "Data/xml/WuLinHdXML/ShaderDeformData";
    /// <summary>
    /// ID
    /// </summary>
    public int id
    {
        get;
        set;
    }
    /// <summary>
    /// 脚本
    /// </summary>
    public string ScriptData
    {
        get;
        set;
    }
}

/// <summary>
/// 材质变形组
/// </summary>
public class ShaderDeformGroup : ConfigDataT<ShaderDeformGroup>
{
    public ShaderDeformGroup()
    {
    }

    public static readonly string fileName = "Data/xml/WuLinHdXML/ShaderDeformGroup";
    /// <summary>
    /// ID
    /// </summary>
    public int id
    {
        get;
        set;
    }
    /// <summary>
    /// 脚本
    /// </summary>
    public string ScriptData
    {
        get;
        set;
    }
}
