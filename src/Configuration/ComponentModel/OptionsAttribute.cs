/*
 * Names an options class by category and by short and long name keys, and can mark it hidden.
 * Config copies these values when it registers the class.
 */
using System;

namespace DordeNia.Configuration.ComponentModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class OptionsAttribute : Attribute
    {
        public string Category { get; set; }

        public string ShortName { get; set; }

        public string LongName { get; set; }

        public bool Hidden { get; set; }
    }
}
