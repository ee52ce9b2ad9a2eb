/*
 * Contract for an editor holding a value tied to a reflected property, with a dirty flag and a
 * change event.
 */
using System;
using System.Reflection;

namespace DordeNia.Configuration.ComponentModel
{
    public interface IEditor
    {
        void SetStandardValues(object value);

        object Value { get; set; }

        PropertyInfo RelatedProperty { get; set; }

        bool IsDirty { get; }

        event EventHandler<EditorEventArgs> ValueChanged;
    }
}
