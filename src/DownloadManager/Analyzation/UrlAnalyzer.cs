using System;
using System.Linq;
using DordeNia.DownloadManager.Network;
using DordeNia.DownloadManager.Network.ObjectModel;

namespace DordeNia.DownloadManager.Analyzation
{
    public sealed class UrlAnalyzer
    {
        private readonly bool useAdapters;

        public UrlAnalyzer(bool useAdapters)
        {
            this.useAdapters = useAdapters;
        }

        /// <summary>
        /// Sets the URL, the file name (the given one, else the URL's last segment) and the key of the
        /// first adapter that takes the URL, or of the default adapter.
        /// </summary>
        public void InitializeDownload(DownloadProperties properties, string fileName, Uri url)
        {
            properties.Url = url;
            properties.FileName = fileName ?? Uri.UnescapeDataString(url.Segments.Last().Trim('/'));
            properties.AdapterKey = this.useAdapters ? DownloadAdapterManager.ObtainAdaptersInformation(url).First().Key : "default";
        }
    }
}
