/*
 * Mutable settings of one download. UrlAnalyzer fills in Url, FileName and AdapterKey, but not
 * Folder.
 */
using System;

namespace DordeNia.DownloadManager.Network.ObjectModel
{
    public sealed class DownloadProperties
    {
        public Uri Url { get; set; }

        public string FileName { get; set; }

        public string AdapterKey { get; set; }

        public string Folder { get; set; }
    }
}
