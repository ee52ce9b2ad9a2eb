/*
 * Attaches a display-name key to an enum member, and ToString returns that key exactly as the
 * constructor received it.
 */
using System;

namespace DordeNia.Configuration.ComponentModel
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumNameAttribute : Attribute
    {
        private readonly string name;

        public EnumNameAttribute(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return this.name;
        }
    }
}
