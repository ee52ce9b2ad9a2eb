using DordeNia.Logging;

namespace DordeNia.DownloadManager.Network.ObjectModel
{
    public interface IServicePointHandler
    {
        /// <summary>
        /// Gets the log to use; Unsubscribe ends that subscription.
        /// </summary>
        void Subscribe(ILog log);

        void Unsubscribe();
    }
}
