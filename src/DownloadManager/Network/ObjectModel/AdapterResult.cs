/*
 * The outcome an adapter reports, of which Default is the only value.
 */
namespace DordeNia.DownloadManager.Network.ObjectModel
{
    public enum AdapterResult
    {
        Default
    }
}
