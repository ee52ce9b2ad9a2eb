/*
 * Selectable error-count limits whose underlying value is the count itself, so Error500 is 500 and
 * the range runs from 10 to 100000.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    public enum ErrorLimit
    {
        /// <summary>
        /// The values skip many integers, so an int cast from stored data may not match any member.
        /// </summary>
        [EnumName("ErrorLimit.Error10")]
        Error10 = 10,

        [EnumName("ErrorLimit.Error50")]
        Error50 = 50,

        [EnumName("ErrorLimit.Error100")]
        Error100 = 100,

        [EnumName("ErrorLimit.Error200")]
        Error200 = 200,

        [EnumName("ErrorLimit.Error300")]
        Error300 = 300,

        [EnumName("ErrorLimit.Error500")]
        Error500 = 500,

        [EnumName("ErrorLimit.Error800")]
        Error800 = 800,

        [EnumName("ErrorLimit.Error1000")]
        Error1000 = 1000,

        [EnumName("ErrorLimit.Error1500")]
        Error1500 = 1500,

        [EnumName("ErrorLimit.Error2000")]
        Error2000 = 2000,

        [EnumName("ErrorLimit.Error3000")]
        Error3000 = 3000,

        [EnumName("ErrorLimit.Error5000")]
        Error5000 = 5000,

        [EnumName("ErrorLimit.Error10000")]
        Error10000 = 10000,

        [EnumName("ErrorLimit.Error100000")]
        Error100000 = 100000
    }
}
