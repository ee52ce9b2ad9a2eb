/*
 * Flags selecting notification kinds; bits start at 2, so DownloadAdded | DownloadCompleted = 2 +
 * 16 = 18, and None is 0.
 */
using System;
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    [Flags]
    public enum Notifications
    {
        None = 0,

        [EnumName("Notifications.DownloadAdded")]
        DownloadAdded = 0x1 << 1,

        [EnumName("Notifications.ManyDownloadAdded")]
        ManyDownloadAdded = 0x1 << 2,

        [EnumName("Notifications.DownloadFailed")]
        DownloadFailed = 0x1 << 3,

        [EnumName("Notifications.DownloadCompleted")]
        DownloadCompleted = 0x1 << 4
    }
}
