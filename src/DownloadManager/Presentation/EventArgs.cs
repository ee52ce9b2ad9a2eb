/*
 * Event-argument types that each carry one payload, a list of download properties or a host, fixed
 * by the constructor since the setters are private.
 */
using System; using System.Collections.Generic; using DordeNia.DownloadManager.Network.ObjectModel; using DordeNia.HostManager.Configuration;
namespace DordeNia.DownloadManager.Presentation { public sealed class UpdateLinksEventArgs : EventArgs { public UpdateLinksEventArgs(List<DownloadProperties> properties){this.Properties=properties;} public List<DownloadProperties> Properties { get; private set; } }
public sealed class HostEventArgs : EventArgs
{
public HostEventArgs(Host host)
{
Host = host;
}
public Host Host { get; private set; }
}
}
