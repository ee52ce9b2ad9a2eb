/*
 * Size thresholds in bytes, as multiples of 1024 * 1024; MB10 is 10485760 and MB100 is 104857600.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    public enum FileSize
    {
        [EnumName("FileSize.MB1")]
        MB1 = 1024 * 1024,

        [EnumName("FileSize.MB10")]
        MB10 = 1024 * 1024 * 10,

        [EnumName("FileSize.MB20")]
        MB20 = 1024 * 1024 * 20,

        [EnumName("FileSize.MB30")]
        MB30 = 1024 * 1024 * 30,

        [EnumName("FileSize.MB50")]
        MB50 = 1024 * 1024 * 50,

        [EnumName("FileSize.MB100")]
        MB100 = 1024 * 1024 * 100,
    }
}
