/*
 * Choices for which window states are saved: only maximized, never, only minimized, or always;
 * each member carries an EnumName string.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.Configuration
{
    public enum WindowStateSaveOption
    {
        [EnumName("WindowStateSaveOption.OnlyMaximized")]
        OnlyMaximized,

        [EnumName("WindowStateSaveOption.Never")]
        Never,

        [EnumName("WindowStateSaveOption.OnlyMinimized")]
        OnlyMinimized,

        [EnumName("WindowStateSaveOption.Always")]
        Always
    }
}
