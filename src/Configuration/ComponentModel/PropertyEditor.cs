/*
 * The kinds of editor control a property can be shown with, from the default and plain text boxes
 * through pickers to custom.
 */
namespace DordeNia.Configuration.ComponentModel
{
    public enum PropertyEditor
    {
        Default,

        TextBox,

        ComboBox,

        ColorPicker,

        CheckBox,

        FolderPicker,

        FlagsEditor,

        CredentialsEditor,

        MultilineTextBox,

        DirectoryTextBox,

        FilePicker,

        LanguageComboBox,

        EncodingComboBox,

        IntEditor,

        Custom,
    }
}
