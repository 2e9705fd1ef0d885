using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// 配置表基类: 行类 X : ConfigDataT&lt;X&gt; 声明 static fileName (Resources 下的路径, 不带扩展名),
/// dataMap 第一次使用时由 ConfigXmlReader 从该文件读出 (格式见 ConfigXmlReader).
/// key: 行类有 id 时为 id, 没有时为行的顺序, 从 1 开始.
/// </summary>
public class ConfigDataT<T> where T : new()
{
    private static Dictionary<int, T> mDataMap;

    public static Dictionary<int, T> dataMap
    {
        get
        {
            if (mDataMap == null)
            {
                mDataMap = Load();
            }
            return mDataMap;
        }
    }

    private static Dictionary<int, T> Load()
    {
        FieldInfo fileField = typeof(T).GetField("fileName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
        string fileName = (string)fileField.GetValue(null);

        MemberInfo idMember = ConfigXmlReader.GetMember(typeof(T), "id");
        Dictionary<int, T> map = new Dictionary<int, T>();
        List<T> rows = ConfigXmlReader.ReadRows<T>(fileName);
        for (int i = 0; i < rows.Count; i++)
        {
            int key = i + 1;
            if (idMember != null)
            {
                key = Convert.ToInt32(ConfigXmlReader.GetValue(rows[i], idMember));
            }
            map[key] = rows[i];
        }
        return map;
    }
}
