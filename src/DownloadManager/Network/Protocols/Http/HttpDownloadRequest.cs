using System.Net;
using DordeNia.DownloadManager.Network.ObjectModel;

namespace DordeNia.DownloadManager.Network.Protocols.Http
{
    /// <summary>
    /// Lets an HTTP WebRequest pass as an IDownloadRequest.
    /// </summary>
    public sealed class HttpDownloadRequest : IDownloadRequest
    {
        public HttpDownloadRequest(WebRequest request)
        {
            this.Request = request;
        }

        public WebRequest Request { get; private set; }
    }
}
