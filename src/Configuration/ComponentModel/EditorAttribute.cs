/*
 * Marks a property for the options page and tells OptionPageRenderer how to show it: a label key,
 * the editor kind, the layout, a height override and a rule that enables it from another
 * property's value.
 */
using System;

namespace DordeNia.Configuration.ComponentModel
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class EditorAttribute : Attribute
    {
        public EditorAttribute()
        {
        }

        public EditorAttribute(string label)
        {
            this.Label = label;
        }

        public string Label { get; private set; }

        public PropertyEditor Editor { get; set; }

        /// <summary>
        /// True puts the label on its own row and lets the editor span both columns on the row
        /// below.
        /// </summary>
        public bool ColSpan { get; set; }

        public int Height { get; set; }

        public string DependentOn { get; set; }

        public Type ValidationFunction { get; set; }

        public bool SkipLabel { get; set; }
    }
}
