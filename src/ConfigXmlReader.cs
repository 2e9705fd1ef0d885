/*
 * Turns an XML text asset from Resources into a list of row objects by reflection. ReadRows walks
 * each element under the root, and SetMember uses GetMember to find a writable public member of
 * the same name, then fills it with Parse. Parse trims the text, handles scalars directly, and
 * handles lists and dictionaries by splitting them and parsing each piece recursively. ConfigDataT
 * also uses GetMember and GetValue to key rows by id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// 配置表读取: Resources.Load&lt;TextAsset&gt;(fileName) 读出 XML, 每行一个对象.
///
///   &lt;Rows&gt;
///     &lt;Row&gt;&lt;id&gt;1101&lt;/id&gt;&lt;maxHp&gt;3&lt;/maxHp&gt;&lt;rankHp&gt;3,3,4&lt;/rankHp&gt;&lt;getItem&gt;20001:100,20002:5&lt;/getItem&gt;&lt;/Row&gt;
///   &lt;/Rows&gt;
///
/// 根节点下每个元素是一行 (元素名随意), 行下每个子元素按名字填同名的 public 属性或字段.
/// int / float / bool / string 直接解析 (数字用 "." 作小数点, bool 为 true/false);
/// List 的各项用 ',' 分开; Dictionary 的各项用 ',' 分开, 每项 "key:value" (在第一个 ':' 处分开).
/// 项里可以有 '|' '*' ':' 这些由调用者自己再拆的符号, 所以列表分隔用 ','.
/// 行里没有的属性保持默认值, 类里没有的子元素不读.
/// </summary>
public static class ConfigXmlReader
{
    public const char ITEM_SEPARATOR = ',';
    public const char KEY_SEPARATOR = ':';

    /// <summary>
    /// 读出文件的全部行, 按文件中的顺序; 文件不存在时返回空表
    /// </summary>
    public static List<T> ReadRows<T>(string fileName) where T : new()
    {
        List<T> rows = new List<T>();
        // A missing asset is logged and returns an empty list, so callers see no rows instead of
        // an exception.
        TextAsset asset = Resources.Load<TextAsset>(fileName);
        if (asset == null)
        {
            Debug.LogError("config not found: " + fileName);
            return rows;
        }

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(asset.text);
        // Comment nodes and other non-element children are skipped, and malformed XML makes
        // LoadXml throw before any row is built.
        foreach (XmlNode rowNode in doc.DocumentElement.ChildNodes)
        {
            if (rowNode.NodeType != XmlNodeType.Element)
            {
                continue;
            }
            T row = new T();
            foreach (XmlNode valueNode in rowNode.ChildNodes)
            {
                if (valueNode.NodeType == XmlNodeType.Element)
                {
                    // InnerText joins any nested markup into one string, and a member named twice
                    // in one row keeps the last value.
                    SetMember(row, valueNode.Name, valueNode.InnerText);
                }
            }
            rows.Add(row);
        }
        return rows;
    }

    /// <summary>
    /// 行对象上名为 name 的 public 实例属性或字段, 没有时为 null
    /// </summary>
    public static MemberInfo GetMember(Type type, string name)
    {
        PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
        // A read-only property is passed over, so the lookup falls back to a public field of that
        // name and yields null if there is none; ConfigDataT then keys such rows by their order.
        if (property != null && property.CanWrite)
        {
            return property;
        }
        return type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
    }

    public static object GetValue(object row, MemberInfo member)
    {
        if (member is PropertyInfo)
        {
            return ((PropertyInfo)member).GetValue(row, null);
        }
        return ((FieldInfo)member).GetValue(row);
    }

    private static void SetMember(object row, string name, string text)
    {
        MemberInfo member = GetMember(row.GetType(), name);
        if (member == null)
        {
            return;
        }
        if (member is PropertyInfo)
        {
            PropertyInfo property = (PropertyInfo)member;
            property.SetValue(row, Parse(property.PropertyType, text), null);
        }
        else
        {
            FieldInfo field = (FieldInfo)member;
            field.SetValue(row, Parse(field.FieldType, text));
        }
    }

    private static object Parse(Type type, string text)
    {
        // Every value is trimmed first, and so is every list or dictionary piece through
        // recursion, so "3, 4" parses as 3 and 4.
        text = text.Trim();
        if (type == typeof(string))
        {
            return text;
        }
        if (type == typeof(int))
        {
            return int.Parse(text, CultureInfo.InvariantCulture);
        }
        if (type == typeof(float))
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }
        if (type == typeof(bool))
        {
            return bool.Parse(text);
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            Type itemType = type.GetGenericArguments()[0];
            IList list = (IList)Activator.CreateInstance(type);
            // Empty text gives an empty collection; without this check, one empty item would be
            // parsed, and that fails for int.
            if (text.Length > 0)
            {
                foreach (string item in text.Split(ITEM_SEPARATOR))
                {
                    list.Add(Parse(itemType, item));
                }
            }
            return list;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            Type[] args = type.GetGenericArguments();
            IDictionary dict = (IDictionary)Activator.CreateInstance(type);
            if (text.Length > 0)
            {
                foreach (string item in text.Split(ITEM_SEPARATOR))
                {
                    // Splits at the first ':' only, so "a:b:c" gives key a and value "b:c". An
                    // item with no ':' makes Substring throw, and a repeated key keeps the later
                    // value.
                    int index = item.IndexOf(KEY_SEPARATOR);
                    dict[Parse(args[0], item.Substring(0, index))] = Parse(args[1], item.Substring(index + 1));
                }
            }
            return dict;
        }
        // Types other than string, int, float, bool, List and Dictionary throw, but only when the
        // XML actually holds a value for that member.
        throw new NotSupportedException("config value type " + type);
    }
}
