/*
 * Proxy settings for downloads: the proxy kind, address, port and credentials, starting at
 * ProxyType.Default and port 80. The address and port editors name Type as the property they
 * depend on, each paired with ValidationFunction as its test.
 */
namespace DordeNia.DownloadManager.Network.ObjectModel {
    using System;
    
    using DordeNia.Configuration.ComponentModel;
    using DordeNia.Core.Network;
    
    /// <summary>
    ///   Proxy options for downloads
    /// </summary>
    [Options(
        Category = "ProxyOptions.Category",
        LongName = "ProxyOptions.LongName",
        ShortName = "ProxyOptions.ShortName")]
    public sealed class ProxyOptions : Options {
        public ProxyOptions() {
            this.Type = ProxyType.Default;
            // 80 is the standard HTTP port.
            this.ProxyPort = 80;
        }
        
        [Editor("ProxyOptions.Type", ColSpan=true)]
        public ProxyType Type { get; set; }
        
        [Editor("ProxyOptions.ProxyAddress",
            DependentOn="Type",
            ValidationFunction=typeof(ValidationFunction))]
        public String ProxyAddress { get; set; }

        [Editor("ProxyOptions.ProxyPort",
            DependentOn="Type",
            ValidationFunction=typeof(ValidationFunction))]
        public Int32 ProxyPort { get; set; }

        /// <summary>
        /// Drawn without a label by the credentials editor across both columns.
        /// </summary>
        [Editor(SkipLabel=true, Editor=PropertyEditor.CredentialsEditor, ColSpan=true)]
        public Credentials Credentials { get; set; }
        
        /// <summary>
        /// Returns false for null and true only for ProxyType.Custom; a boxed value of another type
        /// throws on the unboxing cast.
        /// </summary>
        internal sealed class ValidationFunction : IValidationFunction {
            public Boolean Validate(Object value) {
                if(value == null)
                    return false;
                
                return (ProxyType) value == ProxyType.Custom;
            }
        }
    }
}
