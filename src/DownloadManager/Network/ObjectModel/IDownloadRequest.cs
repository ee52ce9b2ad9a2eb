namespace DordeNia.DownloadManager.Network.ObjectModel
{
    /// <summary>
    /// Has no members; HttpDownloadRequest wraps a WebRequest behind it.
    /// </summary>
    public interface IDownloadRequest
    {
    }
}
