/*
 * Periods to choose from, numbered 0 to 3 in declared order, each with a display-name key.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    public enum TimePeriod
    {
        [EnumName("TimePeriod.All")]
        All,

        [EnumName("TimePeriod.Today")]
        Today,

        [EnumName("TimePeriod.OneWeek")]
        OneWeek,

        [EnumName("TimePeriod.OneMonth")]
        OneMonth
    }
}
