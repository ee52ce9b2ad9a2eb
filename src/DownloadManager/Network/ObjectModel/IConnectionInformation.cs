/*
 * A member-less interface that adapters receive in Analyze together with a response.
 */
namespace DordeNia.DownloadManager.Network.ObjectModel
{
    public interface IConnectionInformation
    {
    }
}
