/*
 * A field-only attribute that carries a display name for the inspector in its public name field.
 */
using System;

namespace RewrieteInspector
{
    /// <summary>
    /// 在面板上用中文名显示字段
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RenameAttribute : Attribute
    {
        public string name;

        public RenameAttribute(string name)
        {
            this.name = name;
        }
    }
}
