namespace DordeNia.DownloadManager.Network.ObjectModel
{
    public interface IDownloadProcess
    {
        /// <summary>
        /// Gives adapters the download's properties, such as its URL.
        /// </summary>
        DownloadProperties Properties { get; }
    }
}
