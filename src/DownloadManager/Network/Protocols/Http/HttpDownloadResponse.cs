using System.Net;
using DordeNia.DownloadManager.Network.ObjectModel;

namespace DordeNia.DownloadManager.Network.Protocols.Http
{
    /// <summary>
    /// Lets an HTTP WebResponse pass as an IDownloadResponse.
    /// </summary>
    public sealed class HttpDownloadResponse : IDownloadResponse
    {
        public HttpDownloadResponse(WebResponse response)
        {
            this.Response = response;
        }

        public WebResponse Response { get; private set; }
    }
}
