/*
 * Choices for reacting to a failed configuration save; the None member is tagged with the string
 * OnSaveErrorAction.Ignore.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.Configuration
{
    public enum OnSaveErrorAction
    {
        [EnumName("OnSaveErrorAction.ShowChangePathDialog")]
        ShowChangePathDialog,

        [EnumName("OnSaveErrorAction.Ignore")]
        None,

        [EnumName("OnSaveErrorAction.SaveDefaultLocation")]
        SaveDefaultLocation
    }
}
