/*
 * Flags for optional log columns; bits start at 2, so Date | Time = 4 + 8 = 12, and None (0) means
 * no column.
 */
using System;
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.Core.ComponentModel
{
    [Flags]
    public enum LogColumns
    {
        None = 0,

        [EnumName("LogColumns.Number")]
        Number = 0x1 << 1,

        [EnumName("LogColumns.Date")]
        Date = 0x1 << 2,

        [EnumName("LogColumns.Time")]
        Time = 0x1 << 3
    }
}
