using DordeNia.DownloadManager.Network;
using DordeNia.DownloadManager.Network.Adapters;
using DordeNia.Startup.Resources;

namespace DordeNia.DownloadManager.Plugins
{
    /// <summary>Registers the adapters that come with the program.</summary>
    public static class AdapterRegistration
    {
        public const string METACAFE_KEY = "metacafe";

        public static void RegisterAdapters()
        {
            DownloadAdapterManager.RegisterAdapter(new DownloadAdapterAddin(METACAFE_KEY, StringTable.GetString("Adapters.Metacafe"),
                null, "http://www.metacafe.com/watch/*", typeof(MetacafeAdapter), null));
        }
    }
}
