/*
 * File categories from All to Misc, with default sequential values 0 to 8, so All is 0 and Misc is
 * 8.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    public enum FileType
    {
        [EnumName("FileType.All")]
        All,

        [EnumName("FileType.Video")]
        Video,

        [EnumName("FileType.Music")]
        Music,

        [EnumName("FileType.Software")]
        Software,

        [EnumName("FileType.Documents")]
        Documents,

        [EnumName("FileType.Archive")]
        Archive,

        [EnumName("FileType.WebPages")]
        WebPages,

        [EnumName("FileType.Pictures")]
        Pictures,

        [EnumName("FileType.Misc")]
        Misc
    }
}
