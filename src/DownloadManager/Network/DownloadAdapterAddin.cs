/*
 * Immutable description of one download adapter: its key, display name and description, the
 * pattern of URLs it accepts, the adapter class to create, and a version string.
 */
using System;

namespace DordeNia.DownloadManager.Network
{
    public sealed class DownloadAdapterAddin
    {
        public DownloadAdapterAddin(string key, string name, string description, string matchPattern, Type adapterType, string version)
        {
            this.Key = key;
            this.Name = name;
            this.Description = description;
            this.MatchPattern = matchPattern;
            this.AdapterType = adapterType;
            this.Version = version;
        }

        public string Key { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        /// <summary>A Like pattern of the URLs the adapter takes; null or empty: any URL.</summary>
        public string MatchPattern { get; private set; }

        public Type AdapterType { get; private set; }

        public string Version { get; private set; }
    }
}
