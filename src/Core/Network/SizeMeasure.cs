/*
 * Size units from bytes to gigabytes, ordered smallest first with values 0 to 3.
 */
namespace DordeNia.Core.Network
{
    public enum SizeMeasure
    {
        Bytes,

        KiloBytes,

        MegaBytes,

        GigaBytes,
    }
}
