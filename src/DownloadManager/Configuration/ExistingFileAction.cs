/*
 * Choices for an existing target file: stop the download, show a selection dialog, overwrite it,
 * or autogenerate a name.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    public enum ExistingFileAction
    {
        [EnumName("ExistingFileAction.StopDownload")]
        StopDownload,

        [EnumName("ExistingFileAction.ShowSelectDialog")]
        ShowSelectDialog,

        [EnumName("ExistingFileAction.Overwrite")]
        Overwrite,

        [EnumName("ExistingFileAction.Autogenerate")]
        Autogenerate
    }
}
