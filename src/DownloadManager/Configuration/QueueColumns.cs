/*
 * Flags for optional download-queue columns, one bit each from 2 (TimeLeft) to 64 (Date); Speed |
 * Date = 8 + 64 = 72, and None (0) selects no columns.
 */
using System;
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    [Flags]
    public enum QueueColumns
    {
        None = 0,

        [EnumName("QueueColumns.TimeLeft")]
        TimeLeft = 0x1 << 1,

        [EnumName("QueueColumns.Downloaded")]
        Downloaded = 0x1 << 2,

        [EnumName("QueueColumns.Speed")]
        Speed = 0x1 << 3,

        [EnumName("QueueColumns.Connections")]
        Connections = 0x1 << 4,

        [EnumName("QueueColumns.DownloadPosition")]
        DownloadPosition = 0x1 << 5,

        [EnumName("QueueColumns.Date")]
        Date = 0x1 << 6
    }
}
