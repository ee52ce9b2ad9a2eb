/*
 * Subclasses supply only GetValue and SetValue for their controls; Value, IsDirty and ValueChanged
 * are built on those two. Subclasses hook their controls' change events to OnValueChanged, so
 * listeners always receive the control's current value.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.Configuration.Forms
{
    /// <summary>
    /// Base of the option editors. The first value set is the one IsDirty compares with.
    /// </summary>
    public abstract class EditorBase : UserControl, IEditor
    {
        private object initial;
        private bool initialized;

        protected EditorBase()
        {
            this.Height = 24;
        }

        public virtual void SetStandardValues(object value)
        {
        }

        public object Value
        {
            get
            {
                return this.GetValue();
            }

            set
            {
                this.SetValue(value);
                if (!this.initialized)
                {
                    // Stores what the control reports, not the value passed in. A value the
                    // control normalizes, such as credentials with an empty user name that read
                    // back as null, therefore does not count as a change.
                    this.initial = this.GetValue();
                    this.initialized = true;
                }
            }
        }

        public PropertyInfo RelatedProperty { get; set; }

        public bool IsDirty
        {
            // False before any value was set. object.Equals compares boxed numbers and nulls by
            // value.
            get { return this.initialized && !Equals(this.GetValue(), this.initial); }
        }

        public event EventHandler<EditorEventArgs> ValueChanged;

        protected abstract object GetValue();

        protected abstract void SetValue(object value);

        /// <summary>
        /// Has the EventHandler signature, so subclasses can attach it straight to a control's
        /// change event.
        /// </summary>
        protected void OnValueChanged(object sender, EventArgs e)
        {
            EventHandler<EditorEventArgs> handler = this.ValueChanged;
            if (handler != null)
                handler(this, new EditorEventArgs(this.GetValue()));
        }
    }
}
