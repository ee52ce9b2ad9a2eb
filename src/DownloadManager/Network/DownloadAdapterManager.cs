namespace DordeNia.DownloadManager.Network {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using DordeNia.Configuration;
    using DordeNia.Core.Runtime;
    using DordeNia.DownloadManager.Configuration;
    using DordeNia.DownloadManager.Network.Adapters;
    using DordeNia.DownloadManager.Network.ObjectModel;

    public static class DownloadAdapterManager {
        /// <summary>
        /// Registers AdapterManagerOptions before any member here can query it.
        /// </summary>
        static DownloadAdapterManager() {
            Config.Register<AdapterManagerOptions>();
        }

        #region Data Members

        private static Dictionary<String, DownloadAdapterAddin> adapters = new Dictionary<String, DownloadAdapterAddin>();

        #endregion

        #region Public Methods

        /// <summary>
        /// Enumerates a list of adapters for a url.
        /// </summary>
        /// <param name="url">The url that will be used to find a match against registered adapters.</param>
        /// <returns>An enumeration of download adapters.</returns>
        /// <remarks>
        /// The default adapter will be returned if no matches are found.
        /// </remarks>
        public static IEnumerable<DownloadAdapterAddin> ObtainAdaptersInformation(Uri url) {
            // As this is an iterator, nothing runs, including this options query, until
            // enumeration starts.
            AdapterManagerOptions conf = Config.Query<AdapterManagerOptions>();

            String urlString = url.ToString();

            Func<DownloadAdapterAddin, Boolean> matches = (a) => {
                return !conf.DisabledAdapters.Contains(a.Key) && urlString.Like(a.MatchPattern);
            };

            // Order: pattern matches first, then enabled adapters with no pattern, then the
            // default adapter, which always comes last and is never filtered by DisabledAdapters.
            foreach(DownloadAdapterAddin a in from adapter in adapters.Values
                                              where matches(adapter)
                                              select adapter) {
                yield return a;
            }

            Func<DownloadAdapterAddin, Boolean> emptyMatches = (a) => {
                return !conf.DisabledAdapters.Contains(a.Key) && String.IsNullOrEmpty(a.MatchPattern);
            };

            foreach(DownloadAdapterAddin a in from adapter in adapters.Values
                                              where emptyMatches(adapter)
                                              select adapter) {
                yield return a;
            }

            // A new default adapter instance is built each time.
            yield return GetDefaultAdapter();
        }

        /// <summary>
        /// Obtains an instance of the specified adapter.
        /// </summary>
        /// <param name="key">Adapter key</param>
        public static IDownloadAdapter ObtainAdapter(String key) {
            return (IDownloadAdapter) Activator.CreateInstance(ObtainAdapterData(key).AdapterType);
        }

        /// <summary>
        /// Obtains the information of the specified adapter.
        /// </summary>
        /// <param name="key">Adapter key</param>
        public static DownloadAdapterAddin ObtainAdapterData(String key) {
            // Null, empty and "default" keys all map to the built-in default; any other unknown
            // key throws KeyNotFoundException.
            if(String.IsNullOrEmpty(key) || key == "default") {
                return GetDefaultAdapter();
            }

            return adapters[key];
        }

        /// <summary>
        /// Registers a new adapter.
        /// </summary>
        /// <param name="adapter">Adapter that will be registered and can be downloaded with files created via the url.</param>
        public static void RegisterAdapter(DownloadAdapterAddin adapter) {
            // A duplicate key throws ArgumentException.
            adapters.Add(adapter.Key, adapter);
        }

        /// <summary>
        /// Enumerates adapters.
        /// </summary>
        public static IEnumerable<DownloadAdapterAddin> EnumerateAdapters() {
            // Returns the dictionary's live value collection; the default adapter is not part of
            // it.
            return adapters.Values;
        }

        #endregion

        #region Private Methods

        private static DownloadAdapterAddin GetDefaultAdapter() {
            return new DownloadAdapterAddin("default", Startup.Resources.StringTable.GetString("Adapters.Default"), null, null, typeof(DefaultAdapter), null);
        }

        #endregion
    }
}
