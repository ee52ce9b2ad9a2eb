using System.Net;
using System.Net.Mime;
using DordeNia.DownloadManager.Network.ObjectModel;

namespace DordeNia.DownloadManager.Network.Protocols.Http
{
    public sealed class HttpHeaders : IConnectionInformation
    {
        /// <summary>Takes the file name from Content-Disposition, else the given one.</summary>
        public HttpHeaders(WebResponse response, string fileName)
        {
            string disposition = response.Headers["Content-Disposition"];
            // A header without a filename gives null, so the given name is kept. A malformed
            // header throws FormatException.
            this.FileName = string.IsNullOrEmpty(disposition) ? fileName : new ContentDisposition(disposition).FileName ?? fileName;
        }

        public string FileName { get; set; }
    }
}
