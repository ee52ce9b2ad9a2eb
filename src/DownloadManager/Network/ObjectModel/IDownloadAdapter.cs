/*
 * Contract of a download adapter. Initialize hands it its process, Analyze and Negotiate report an
 * AdapterResult, and the properties give the URLs, request method, restart need and connection
 * limit.
 */
using System;

namespace DordeNia.DownloadManager.Network.ObjectModel
{
    public interface IDownloadAdapter
    {
        void Initialize(IDownloadProcess process);

        AdapterResult Analyze(IConnectionInformation information, IDownloadResponse response);

        AdapterResult Negotiate(IDownloadRequest request);

        bool RequiresRestart { get; }

        Uri DiscoveryUrl { get; }

        Uri DownloadUrl { get; }

        string DiscoveryMethod { get; }

        int? MaximumConnections { get; }

        IDownloadProcess Process { get; }
    }
}
