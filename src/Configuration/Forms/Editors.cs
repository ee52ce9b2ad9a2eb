/*
 * One EditorBase subclass per kind of option value, each wrapping a WinForms control docked to
 * fill it. SetValue and GetValue map between the property's value and the control, and most of
 * these editors forward the control's change event to OnValueChanged. ListEditor and FlagsEditor
 * get their items through SetStandardValues as name and number pairs. They use RelatedProperty's
 * type to turn the selection back into an enum, a Color or an int, so RelatedProperty must be set
 * before their value is read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DordeNia.Core;
using DordeNia.Core.Network;
using DordeNia.Startup.Resources;

namespace DordeNia.Configuration.Forms
{
    public sealed class CheckBoxEditor : EditorBase
    {
        private readonly CheckBox box = new CheckBox { Dock = DockStyle.Fill };

        public CheckBoxEditor()
        {
            this.Controls.Add(this.box);
            this.box.CheckedChanged += this.OnValueChanged;
        }

        protected override object GetValue()
        {
            return this.box.Checked;
        }

        protected override void SetValue(object value)
        {
            this.box.Checked = (bool)value;
        }
    }

    public class TextEditor : EditorBase
    {
        private readonly TextBox box = new TextBox { Dock = DockStyle.Fill };

        public TextEditor()
        {
            this.Controls.Add(this.box);
            this.box.TextChanged += this.OnValueChanged;
        }

        protected override object GetValue()
        {
            return this.box.Text;
        }

        protected override void SetValue(object value)
        {
            this.box.Text = (string)value;
        }
    }

    public sealed class NumberEditor : EditorBase
    {
        /// <summary>
        /// The range covers every int, so any int option fits and the decimal casts back without
        /// overflow.
        /// </summary>
        private readonly NumericUpDown box = new NumericUpDown { Dock = DockStyle.Fill, Minimum = int.MinValue, Maximum = int.MaxValue };

        public NumberEditor()
        {
            this.Controls.Add(this.box);
            this.box.ValueChanged += this.OnValueChanged;
        }

        protected override object GetValue()
        {
            return (int)this.box.Value;
        }

        protected override void SetValue(object value)
        {
            // The value must be a boxed int.
            this.box.Value = (int)value;
        }
    }

    /// <summary>A drop-down of named numbers: an enum's values, colours by name or code pages.</summary>
    public sealed class ListEditor : EditorBase
    {
        private readonly ComboBox box = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };

        public ListEditor()
        {
            this.Controls.Add(this.box);
            this.box.SelectedIndexChanged += this.OnValueChanged;
        }

        public override void SetStandardValues(object value)
        {
            // Items are appended, so this runs once, before the value is set. Each item shows its
            // name through ValuePair.ToString.
            this.box.Items.AddRange(((IEnumerable<ValuePair<string, int>>)value).ToArray());
        }

        protected override object GetValue()
        {
            ValuePair<string, int> pair = (ValuePair<string, int>)this.box.SelectedItem;
            Type type = this.RelatedProperty.PropertyType;
            if (pair == null)
                return null;

            // Colours are matched by name, since all their pairs carry 0.
            if (type == typeof(Color))
                return Color.FromName(pair.Key);

            // Encodings have no enum type and yield the code page as a plain int. For an enum
            // property, a pair whose number is 1 yields the member with value 1.
            return type.IsEnum ? Enum.ToObject(type, pair.Value) : pair.Value;
        }

        protected override void SetValue(object value)
        {
            // A Color is looked up by name and anything else by its int value; no match clears the
            // selection.
            string name = value is Color ? ((Color)value).Name : null;
            this.box.SelectedItem = this.box.Items.Cast<ValuePair<string, int>>()
                .FirstOrDefault(p => name != null ? p.Key == name : p.Value == Convert.ToInt32(value));
        }
    }

    /// <summary>A checked list of a flag enum's display names; the value is the checked flags.</summary>
    public sealed class FlagsEditor : EditorBase
    {
        private readonly CheckedListBox box = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public FlagsEditor()
        {
            this.Controls.Add(this.box);
        }

        public override void SetStandardValues(object value)
        {
            this.box.Items.AddRange(((IEnumerable<ValuePair<string, int>>)value).ToArray());
        }

        protected override object GetValue()
        {
            // ORs the numbers of the checked items: checking 1 and 4 gives 5, and checking none
            // gives 0.
            int flags = this.box.CheckedItems.Cast<ValuePair<string, int>>().Aggregate(0, (all, p) => all | p.Value);
            return Enum.ToObject(this.RelatedProperty.PropertyType, flags);
        }

        protected override void SetValue(object value)
        {
            int flags = Convert.ToInt32(value);
            for (int i = 0; i < this.box.Items.Count; i++)
            {
                int flag = ((ValuePair<string, int>)this.box.Items[i]).Value;
                // An item is checked when all its bits are set, and a zero item is never checked.
                // For example, flags 5 checks items 1 and 4 and clears 2.
                this.box.SetItemChecked(i, flag != 0 && (flags & flag) == flag);
            }
        }
    }

    public sealed class CredentialsEditor : EditorBase
    {
        private readonly TextBox domain = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox userName = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox password = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };

        public CredentialsEditor()
        {
            // With two columns, the labels and boxes added in turn flow into label-and-box rows.
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            table.Controls.Add(new Label { Text = StringTable.GetString("CredentialsEditor.Domain"), AutoSize = true });
            table.Controls.Add(this.domain);
            table.Controls.Add(new Label { Text = StringTable.GetString("CredentialsEditor.UserName"), AutoSize = true });
            table.Controls.Add(this.userName);
            table.Controls.Add(new Label { Text = StringTable.GetString("CredentialsEditor.Password"), AutoSize = true });
            table.Controls.Add(this.password);
            this.Controls.Add(table);
            this.Height = 90;
        }

        protected override object GetValue()
        {
            // An empty user name means no credentials, whatever the other two fields hold.
            return this.userName.Text.Length == 0 ? null : new Credentials(this.domain.Text, this.userName.Text, this.password.Text);
        }

        protected override void SetValue(object value)
        {
            Credentials credentials = (Credentials)value;
            // Null clears all three fields.
            this.domain.Text = credentials == null ? string.Empty : credentials.Domain;
            this.userName.Text = credentials == null ? string.Empty : credentials.UserName;
            this.password.Text = credentials == null ? string.Empty : credentials.Password;
        }
    }

    /// <summary>A folder's path, typed or chosen with the browse button.</summary>
    public sealed class FolderPicker : TextEditor
    {
        public FolderPicker()
        {
            // Docked to the right beside the text box that fills the rest.
            Button browse = new Button { Text = "...", Dock = DockStyle.Right, Width = 30 };
            browse.Click += this.Browse;
            this.Controls.Add(browse);
        }

        private void Browse(object sender, EventArgs e)
        {
            // Opens the dialog at the folder currently typed.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = (string)this.Value })
            {
                // Going through Value updates the text box, which raises ValueChanged via
                // TextChanged. The stored initial value is untouched, so the editor becomes dirty.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    this.Value = dialog.SelectedPath;
            }
        }
    }
}
