namespace DordeNia.DownloadManager.Network.ObjectModel
{
    /// <summary>
    /// Has no members; HttpDownloadResponse wraps a WebResponse behind it.
    /// </summary>
    public interface IDownloadResponse
    {
    }
}
