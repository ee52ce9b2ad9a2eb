/*
 * Auto-save intervals in milliseconds, from one to thirty minutes, with Never as zero.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    public enum AutoSaveInterval
    {
        [EnumName("AutoSaveInterval.Never")]
        Never = 0,

        /// <summary>
        /// Each interval is 1000 * 60 * n milliseconds, so Minute3 = 180000.
        /// </summary>
        [EnumName("AutoSaveInterval.Minute1")]
        Minute1 = 1000 * 60,

        [EnumName("AutoSaveInterval.Minute3")]
        Minute3 = 1000 * 60 * 3,

        [EnumName("AutoSaveInterval.Minute5")]
        Minute5 = 1000 * 60 * 5,

        [EnumName("AutoSaveInterval.Minute10")]
        Minute10 = 1000 * 60 * 10,

        [EnumName("AutoSaveInterval.Minute20")]
        Minute20 = 1000 * 60 * 20,

        [EnumName("AutoSaveInterval.Minute30")]
        Minute30 = 1000 * 60 * 30
    }
}
