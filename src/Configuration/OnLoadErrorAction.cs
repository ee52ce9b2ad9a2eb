/*
 * Choices for reacting to a failed configuration load; each member carries an EnumName string
 * built from its type and member name.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.Configuration
{
    public enum OnLoadErrorAction
    {
        [EnumName("OnLoadErrorAction.TryLoadFromDefault")]
        TryLoadFromDefault,

        [EnumName("OnLoadErrorAction.ShowChangePathDialog")]
        ShowChangePathDialog,

        [EnumName("OnLoadErrorAction.LoadDefaultConfig")]
        LoadDefaultConfig
    }
}
