/*
 * Two formatting modes for sizes: regular, or as a speed.
 */
namespace DordeNia.Core.Network
{
    public enum SizeFormat
    {
        Regular,

        Speed,
    }
}
