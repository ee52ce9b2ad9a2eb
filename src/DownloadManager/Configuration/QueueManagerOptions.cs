/*
 * Options for the queue manager with their own category and page names. By default all three
 * certificate error kinds cause a failure, which together make 7.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    [Options(Category = "QueueManagerOptions.Category", ShortName = "QueueManagerOptions.ShortName", LongName = "QueueManagerOptions.LongName")]
    public sealed class QueueManagerOptions : Options
    {
        public QueueManagerOptions()
        {
            FailOnCertificateErrors = CertificateErrors.RemoteCertificateNotAvailable
                | CertificateErrors.RemoteCertificateNameMismatch | CertificateErrors.RemoteCertificateChainErrors;
        }

        /// <summary>
        /// ColSpan gives the label its own row and lays a 60-pixel checked list across both columns
        /// below it.
        /// </summary>
        [Editor("QueueManagerOptions.FailOnCertificateErrors", Editor = PropertyEditor.FlagsEditor, ColSpan = true, Height = 60)]
        public CertificateErrors FailOnCertificateErrors
        {
            get;
            set;
        }
    }
}
