/*
 * Flag values for the certificate errors an option can fail on. Each named member is a single bit,
 * so any mix fits in one value, for example 1 | 4 = 5.
 */
using System;
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    /// <summary>The values of SslPolicyErrors, which CertificateManager casts these to.</summary>
    [Flags]
    public enum CertificateErrors
    {
        None = 0,

        [EnumName("CertificateErrors.RemoteCertificateNotAvailable")]
        RemoteCertificateNotAvailable = 1,

        [EnumName("CertificateErrors.RemoteCertificateNameMismatch")]
        RemoteCertificateNameMismatch = 2,

        [EnumName("CertificateErrors.RemoteCertificateChainErrors")]
        RemoteCertificateChainErrors = 4
    }
}
