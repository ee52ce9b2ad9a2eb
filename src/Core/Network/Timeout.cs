/*
 * Selectable timeouts whose underlying values are milliseconds, from 1000 (one second) to 600000
 * (ten minutes).
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.Core.Network
{
    public enum Timeout
    {
        [EnumName("Timeout.Sec1")]
        Sec1 = 1000,

        [EnumName("Timeout.Sec3")]
        Sec3 = 3000,

        [EnumName("Timeout.Sec5")]
        Sec5 = 5000,

        [EnumName("Timeout.Sec10")]
        Sec10 = 10000,

        [EnumName("Timeout.Sec20")]
        Sec20 = 20000,

        [EnumName("Timeout.Sec30")]
        Sec30 = 30000,

        /// <summary>
        /// Minute members are 1000 * 60 * n, so Min5 = 300000 milliseconds.
        /// </summary>
        [EnumName("Timeout.Min1")]
        Min1 = 1000 * 60,

        [EnumName("Timeout.Min2")]
        Min2 = 1000 * 60 * 2,

        [EnumName("Timeout.Min5")]
        Min5 = 1000 * 60 * 5,

        [EnumName("Timeout.Min10")]
        Min10 = 1000 * 60 * 10,
    }
}
