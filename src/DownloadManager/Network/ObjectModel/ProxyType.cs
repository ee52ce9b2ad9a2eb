using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Network.ObjectModel
{
    public enum ProxyType
    {
        /// <summary>The system's proxy.</summary>
        [EnumName("ProxyType.Default")]
        Default,

        /// <summary>ProxyAddress:ProxyPort of ProxyOptions, with its Credentials.</summary>
        [EnumName("ProxyType.Custom")]
        Custom
    }
}
