/*
 * Adds a method to the process-wide ServicePointManager certificate callback that logs details of
 * the first server certificate it sees and decides, from the FailOnCertificateErrors flags in
 * QueueManagerOptions, whether SSL policy errors reject the connection. Subscribe must come before
 * any validation, as it sets the Log the callback writes to and clears the stored certificate.
 * Unsubscribe removes the same method from the combined delegate, matching it by target and
 * method. After the first certificate, later validations only run the error check.
 */
namespace DordeNia.DownloadManager.Network {
    using System;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    
    using DordeNia.Configuration;
    using DordeNia.DownloadManager.Configuration;
    using DordeNia.DownloadManager.Network.ObjectModel;
    using DordeNia.Logging;

    public sealed class CertificateManager : IServicePointHandler {
        public void Subscribe(ILog log) {
            Log = log;
            // Clearing the stored certificate makes the first certificate after each Subscribe get
            // logged again.
            Certificate = null;
            // Combining keeps callbacks already installed rather than replacing them.
            ServicePointManager.ServerCertificateValidationCallback =
                (RemoteCertificateValidationCallback) Delegate.Combine(ServicePointManager.ServerCertificateValidationCallback,
                    new RemoteCertificateValidationCallback(this.CertificateValidation));
        }

        public void Unsubscribe() {
            ServicePointManager.ServerCertificateValidationCallback =
                (RemoteCertificateValidationCallback) Delegate.Remove(
                    ServicePointManager.ServerCertificateValidationCallback,
                    new RemoteCertificateValidationCallback(this.CertificateValidation));
        }

        private Boolean CertificateValidation(System.Object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error) {
            Boolean @default = true;

            // Runs once per subscription, for the first certificate seen, even when that
            // certificate is null.
            if(this.Certificate == null) {
                this.Certificate = cert;

                if(cert != null) {
                    this.Log.AddEntry(LogEntryType.Information, "Downloads.CertificateInformation");

                    StringBuilder builder = new StringBuilder();

                    // Each string-table format gets one argument, the value with a newline
                    // appended, so the entries form one multi-line message.
                    builder.AppendFormat(Startup.Resources.StringTable.GetString("Downloads.CertificateType"), cert.GetFormat() + Environment.NewLine);
                    builder.AppendFormat(Startup.Resources.StringTable.GetString("Downloads.CertificateSubject"), cert.Subject + Environment.NewLine);
                    builder.AppendFormat(Startup.Resources.StringTable.GetString("Downloads.CertificateIssuer"), cert.Issuer + Environment.NewLine);
                    builder.AppendFormat(Startup.Resources.StringTable.GetString("Downloads.CertificateSerial"), cert.GetSerialNumberString() + Environment.NewLine);
                    builder.AppendFormat(Startup.Resources.StringTable.GetString("Downloads.CertificateEffective"), cert.GetEffectiveDateString() + Environment.NewLine);
                    builder.AppendFormat(Startup.Resources.StringTable.GetString("Downloads.CertificateExpires"), cert.GetExpirationDateString() + Environment.NewLine);

                    this.Log.AddEntry(new LogEntry(LogEntryType.Information, builder.ToString(), "Downloads.CertificateLogCategory"));
                }

				if(error != SslPolicyErrors.None) {
                    this.Log.AddEntry(LogEntryType.Warning, "Downloads.CertificateError", error.ToString());
                }
                else {
                    this.Log.AddEntry(LogEntryType.Success, "Downloads.CertificateValidationSuccess");
                }
            }

            // With no policy errors the result stays true and the connection is accepted.
            if(error != SslPolicyErrors.None) {
                QueueManagerOptions opt = Config.Query<QueueManagerOptions>();

                // test(e) is false only when e is both enabled in FailOnCertificateErrors and
                // present in error; flag values are cast directly between the two enums.
                Func<CertificateErrors, Boolean> test = (e) => {
                    return !((opt.FailOnCertificateErrors & e) == e) || !((error & (SslPolicyErrors)e) == (SslPolicyErrors)e);
                };

                // With failure on chain errors only and a name mismatch reported, all three tests
                // pass and the certificate is accepted; a chain error instead fails the chain test
                // and returns false.
                @default = test(CertificateErrors.RemoteCertificateChainErrors) && test(CertificateErrors.RemoteCertificateNameMismatch) && test(CertificateErrors.RemoteCertificateNotAvailable);
            }

            return @default;
        }

        public ILog Log { get; private set; }

        internal X509Certificate Certificate { get; private set; }
    }
}
