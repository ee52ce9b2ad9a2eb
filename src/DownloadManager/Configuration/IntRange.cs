/*
 * Integers 1 to 20 as members whose value equals the number, so N7 is 7.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    public enum IntRange
    {
        /// <summary>
        /// Unlike the other enums here, each EnumName string is just the number's digits, not a
        /// Type.Member string.
        /// </summary>
        [EnumName("1")]
        N1 = 1,

        [EnumName("2")]
        N2 = 2,

        [EnumName("3")]
        N3 = 3,

        [EnumName("4")]
        N4 = 4,

        [EnumName("5")]
        N5 = 5,

        [EnumName("6")]
        N6 = 6,

        [EnumName("7")]
        N7 = 7,

        [EnumName("8")]
        N8 = 8,

        [EnumName("9")]
        N9 = 9,

        [EnumName("10")]
        N10 = 10,

        [EnumName("11")]
        N11 = 11,

        [EnumName("12")]
        N12 = 12,

        [EnumName("13")]
        N13 = 13,

        [EnumName("14")]
        N14 = 14,

        [EnumName("15")]
        N15 = 15,

        [EnumName("16")]
        N16 = 16,

        [EnumName("17")]
        N17 = 17,

        [EnumName("18")]
        N18 = 18,

        [EnumName("19")]
        N19 = 19,

        [EnumName("20")]
        N20 = 20
    }
}
