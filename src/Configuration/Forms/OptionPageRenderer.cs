/*
 * Builds a two-column form for one options object and keeps the editors it made, so ApplyChanges
 * can write back the ones that changed. RenderOptions places an optional header, then a label and
 * an editor for each property. Next it wires each dependent editor's Enabled state to its master,
 * then adds an optional reset button. Editors read the object's values at render time, and nothing
 * reaches the object until ApplyChanges.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DordeNia.Configuration.ComponentModel;
using DordeNia.Core;
using DordeNia.Startup.Resources;
using DordeNia.Workspace.Forms;

namespace DordeNia.Configuration.Forms
{
    /// <summary>Renders an options page from the [Editor] properties of an options class.</summary>
    public sealed class OptionPageRenderer : IOptionPageRenderer
    {
        /// <summary>
        /// Editors in property order; the dependency pass and ApplyChanges both walk this list.
        /// </summary>
        private readonly List<EditorBase> editors = new List<EditorBase>();
        private Options options;

        public bool SkipHeader { get; set; }

        public bool AllowDefault { get; set; }

        public Control RenderOptions(Options optionClass, params string[] filter)
        {
            this.options = optionClass;
            Type type = optionClass.GetType();
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            int row = 0;
            // Reads row when called, not when created, so each control lands on the row current at
            // that moment.
            Action<Control, int, bool> place = (control, column, span) =>
            {
                table.Controls.Add(control, column, row);
                if (span)
                    table.SetColumnSpan(control, 2);
            };

            if (!this.SkipHeader)
            {
                OptionsAttribute attr = (OptionsAttribute)Attribute.GetCustomAttribute(type, typeof(OptionsAttribute));
                // Shows the LongName key from the class's [Options] across both columns.
                place(new GroupSeparator { Text = StringTable.GetString(attr.LongName), Anchor = AnchorStyles.Left | AnchorStyles.Right }, 0, true);
                row++;
            }

            foreach (PropertyInfo pi in type.GetProperties())
            {
                EditorAttribute attr = (EditorAttribute)Attribute.GetCustomAttribute(pi, typeof(EditorAttribute));
                // A property without [Editor] gets no editor, and filter names the properties to
                // leave out.
                if (attr == null || filter.Contains(pi.Name))
                    continue;

                EditorBase editor = CreateEditor(attr.Editor, pi.PropertyType);
                editor.RelatedProperty = pi;
                editor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                // Encodings come as name and code page pairs, colours as the names of Color's
                // static properties paired with 0, and enums as their display names.
                if (attr.Editor == PropertyEditor.EncodingComboBox)
                    editor.SetStandardValues(Encoding.GetEncodings().Select(e => new ValuePair<string, int>(e.Name, e.CodePage)));
                else if (pi.PropertyType == typeof(Color))
                    editor.SetStandardValues(typeof(Color).GetProperties(BindingFlags.Public | BindingFlags.Static).Select(p => new ValuePair<string, int>(p.Name, 0)));
                else if (pi.PropertyType.IsEnum)
                    editor.SetStandardValues(EnumExtension.GetDisplayNames(pi.PropertyType));

                // Setting Value here records the property's current value as the baseline that
                // IsDirty compares with.
                editor.Value = pi.GetValue(optionClass, null);
                if (attr.Height > 0)
                    editor.Height = attr.Height;

                if (!attr.SkipLabel)
                {
                    // With ColSpan the label takes a whole row and the editor the next one.
                    // Without it, the label sits in column 0 and the editor in column 1 of the
                    // same row.
                    place(new Label { Text = StringTable.GetString(attr.Label), AutoSize = true, Anchor = AnchorStyles.Left }, 0, attr.ColSpan);
                    if (attr.ColSpan)
                        row++;
                }

                // A spanning editor starts at column 0 and covers both columns.
                place(editor, attr.ColSpan ? 0 : 1, attr.ColSpan);
                row++;
                this.editors.Add(editor);
            }

            foreach (EditorBase editor in this.editors)
            {
                // Only editors whose DependentOn names another rendered property and that have a
                // ValidationFunction get wired.
                EditorAttribute attr = (EditorAttribute)Attribute.GetCustomAttribute(editor.RelatedProperty, typeof(EditorAttribute));
                IEditor master = this.editors.FirstOrDefault(e => e.RelatedProperty.Name == attr.DependentOn);
                if (master == null || attr.ValidationFunction == null)
                    continue;

                // The type needs a public parameterless constructor and must implement
                // IValidationFunction.
                IValidationFunction function = (IValidationFunction)Activator.CreateInstance(attr.ValidationFunction);
                EditorBase dependent = editor;
                // Set once now from the master's current value, then again on every change of the
                // master.
                dependent.Enabled = function.Validate(master.Value);
                master.ValueChanged += (sender, e) => dependent.Enabled = function.Validate(e.Value);
            }

            if (this.AllowDefault)
            {
                Button button = new Button { Text = StringTable.GetString("Options.Default"), AutoSize = true, Anchor = AnchorStyles.Right };
                button.Click += delegate
                {
                    // A fresh object supplies the constructor defaults. Setting them through Value
                    // leaves each baseline alone, so ApplyChanges then writes every default that
                    // differs from the rendered value.
                    Options defaults = (Options)Activator.CreateInstance(type);
                    foreach (EditorBase editor in this.editors)
                        editor.Value = editor.RelatedProperty.GetValue(defaults, null);
                };
                // Placed in column 1 of the row after the last editor.
                place(button, 1, false);
            }

            return table;
        }

        /// <summary>Writes the value of each changed editor to its property.</summary>
        public bool ApplyChanges()
        {
            bool changed = false;
            // Only editors whose value differs from the one they were rendered with are written.
            foreach (EditorBase editor in this.editors.Where(e => e.IsDirty))
            {
                editor.RelatedProperty.SetValue(this.options, editor.Value, null);
                changed = true;
            }

            // True when at least one property was set.
            return changed;
        }

        private static EditorBase CreateEditor(PropertyEditor kind, Type type)
        {
            // An explicit editor kind wins; any other PropertyEditor value falls through to the
            // choice by type.
            switch (kind)
            {
                case PropertyEditor.FolderPicker:
                    return new FolderPicker();
                case PropertyEditor.FlagsEditor:
                    return new FlagsEditor();
                case PropertyEditor.CredentialsEditor:
                    return new CredentialsEditor();
                case PropertyEditor.EncodingComboBox:
                    return new ListEditor();
            }

            if (type == typeof(bool))
                return new CheckBoxEditor();

            if (type.IsEnum || type == typeof(Color))
                return new ListEditor();

            // An int gets a number box; every other type, strings included, gets a text box whose
            // value is a string.
            return type == typeof(int) ? (EditorBase)new NumberEditor() : new TextEditor();
        }
    }
}
