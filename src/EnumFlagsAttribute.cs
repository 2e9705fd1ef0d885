/*
 * An attribute for fields that carries one display name string, kept unchanged in its public name
 * field.
 */
using System;

namespace RewrieteInspector
{
    /// <summary>
    /// 在面板上把枚举显示为可多选的标记
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumFlagsAttribute : Attribute
    {
        public string name;

        public EnumFlagsAttribute(string name)
        {
            this.name = name;
        }
    }
}
