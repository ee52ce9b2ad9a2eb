/*
 * Sets how a property is saved: an ignore flag, a SaveRule kind, an OnlyEnabled flag and a child
 * type for collections. GetAttribute returns null for a property without the attribute.
 */
using System;
using System.Reflection;

namespace DordeNia.Configuration.ComponentModel
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SaveRuleAttribute : Attribute
    {
        public bool Ignore { get; set; }

        public SaveRule Rule { get; set; }

        public bool OnlyEnabled { get; set; }

        public Type ChildType { get; set; }

        public static SaveRuleAttribute GetAttribute(PropertyInfo pi)
        {
            return (SaveRuleAttribute)Attribute.GetCustomAttribute(pi, typeof(SaveRuleAttribute));
        }
    }
}
