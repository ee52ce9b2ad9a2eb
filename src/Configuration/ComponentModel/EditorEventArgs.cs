/*
 * Event data carrying one value, set in the constructor and read-only outside the class.
 */
using System;

namespace DordeNia.Configuration.ComponentModel
{
    public sealed class EditorEventArgs : EventArgs
    {
        public EditorEventArgs(object value)
        {
            this.Value = value;
        }

        public object Value { get; private set; }
    }
}
