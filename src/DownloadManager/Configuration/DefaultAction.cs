/*
 * Four default-action choices: show properties, open folder, and the combined file-or-folder and
 * file-or-properties modes.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    public enum DefaultAction
    {
        [EnumName("DefaultAction.ShowProperties")]
        ShowProperties,

        [EnumName("DefaultAction.OpenFolder")]
        OpenFolder,

        [EnumName("DefaultAction.FileOrFolder")]
        FileOrFolder,

        [EnumName("DefaultAction.FileOrProperties")]
        FileOrProperties
    }
}
