/*
 * Notification display durations in milliseconds, from 4000 (four seconds) to 10000; for example,
 * Sec7 is 7000.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    public enum NotificationDisplayTime
    {
        [EnumName("NotificationDisplayTime.Sec4")]
        Sec4 = 4000,

        [EnumName("NotificationDisplayTime.Sec5")]
        Sec5 = 5000,

        [EnumName("NotificationDisplayTime.Sec6")]
        Sec6 = 6000,

        [EnumName("NotificationDisplayTime.Sec7")]
        Sec7 = 7000,

        [EnumName("NotificationDisplayTime.Sec10")]
        Sec10 = 10000
    }
}
