/*
 * Download queue scrolling: never, always, or only when adding; values are fixed at 0 to 2.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    public enum DownloadQueueScroll
    {
        [EnumName("DownloadQueueScroll.Never")]
        Never = 0,

        [EnumName("DownloadQueueScroll.Always")]
        Always = 1,

        [EnumName("DownloadQueueScroll.WhenAddOnly")]
        WhenAddOnly = 2
    }
}
