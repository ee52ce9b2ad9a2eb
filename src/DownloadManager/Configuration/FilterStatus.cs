/*
 * Status filter values: Default is 0 and the others are single bits from 4 to 64 in
 * non-declaration order; several EnumName strings differ from member names, for example Aborted
 * carries FilterStatus.Stopped.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    public enum FilterStatus
    {
        [EnumName("FilterStatus.All")]
        Default = 0,

        [EnumName("FilterStatus.Stopped")]
        Aborted = 16,

        [EnumName("FilterStatus.Paused")]
        Paused = 8,

        [EnumName("FilterStatus.Failed")]
        Failed = 32,

        [EnumName("FilterStatus.Completed")]
        Finished = 64,

        [EnumName("FilterStatus.Started")]
        Started = 4,
    }
}
