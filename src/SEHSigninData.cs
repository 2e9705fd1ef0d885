/*
 * Config row for a sign-in entry holding a sign-in type and an integer item value.
 */
using System.Xml.Serialization;

public class SEHSigninData : ConfigDataT<SEHSigninData>
{
    private static readonly string CONFIG_PATH = "Data/XML/SEH/SEHSigninData";
    public static readonly string fileName = CONFIG_PATH;

    /// <summary>
    /// 签到类型
    /// </summary>
    public int signinType { get; set; }

    public int signinItem { get; set; }
}
