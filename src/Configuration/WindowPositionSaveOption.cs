/*
 * Choices for restoring a window's position: use the saved one, always center it, or leave it to
 * Windows.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.Configuration
{
    public enum WindowPositionSaveOption
    {
        [EnumName("WindowPositionSaveOption.Save")]
        Save,

        [EnumName("WindowPositionSaveOption.AlwaysCentered")]
        AlwaysCentered,

        [EnumName("WindowPositionSaveOption.WindowsControlled")]
        WindowsControlled
    }
}
