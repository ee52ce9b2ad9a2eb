/*
 * The adapter leaves analysis and negotiation alone, needs no restart and sets no connection limit
 * of its own. Initialize must run before DiscoveryUrl or DownloadUrl is read, since both go
 * through Process.
 */
using System;
using DordeNia.DownloadManager.Network.ObjectModel;

namespace DordeNia.DownloadManager.Network.Adapters
{
    /// <summary>Plain HTTP: one GET of the download's URL.</summary>
    public sealed class DefaultAdapter : IDownloadAdapter
    {
        public void Initialize(IDownloadProcess process)
        {
            this.Process = process;
        }

        public AdapterResult Analyze(IConnectionInformation information, IDownloadResponse response)
        {
            return AdapterResult.Default;
        }

        public AdapterResult Negotiate(IDownloadRequest request)
        {
            return AdapterResult.Default;
        }

        public bool RequiresRestart
        {
            get { return false; }
        }

        public Uri DiscoveryUrl
        {
            // Discovery and download use the same URL, read from the process each time.
            get { return this.Process.Properties.Url; }
        }

        public Uri DownloadUrl
        {
            get { return this.Process.Properties.Url; }
        }

        public string DiscoveryMethod
        {
            get { return "GET"; }
        }

        public int? MaximumConnections
        {
            get { return null; }
        }

        public IDownloadProcess Process { get; private set; }
    }
}
