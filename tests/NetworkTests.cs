/*
 * Tests adapter selection order, the HTML link scanner, complete downloads from the local
 * TestServer (both direct and through a custom proxy), failure logging for a closed port, and the
 * rules for certificate errors. Start turns a URL into download properties in a fresh temp folder
 * and runs the download. The tests check the status right after Run, so they expect the download
 * to have finished by then. Settings changed in shared Config are put back in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Security;
using DordeNia.Configuration;
using DordeNia.DownloadManager.Analyzation;
using DordeNia.DownloadManager.Configuration;
using DordeNia.DownloadManager.Network;
using DordeNia.DownloadManager.Network.Adapters;
using DordeNia.DownloadManager.Network.ObjectModel;
using DordeNia.DownloadManager.Plugins;
using DordeNia.DownloadManager.Scheduling;
using DordeNia.Logging;
using Xunit;

namespace DordeNia.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void AdaptersComeMatchingFirstThenEmptyPatternThenDefault()
        {
            // The empty pattern, the upper-case host, the disabled key and the .exe pattern each
            // test one rule of the expected order.
            DownloadAdapterManager.RegisterAdapter(new DownloadAdapterAddin("order.any", "Any", null, "", typeof(DefaultAdapter), null));
            DownloadAdapterManager.RegisterAdapter(new DownloadAdapterAddin("order.off", "Off", null, "http://ORDER.test/*", typeof(DefaultAdapter), null));
            DownloadAdapterManager.RegisterAdapter(new DownloadAdapterAddin("order.match", "Match", null, "http://order.test/?/*.zip", typeof(DefaultAdapter), null));
            DownloadAdapterManager.RegisterAdapter(new DownloadAdapterAddin("order.other", "Other", null, "http://order.test/?/*.exe", typeof(DefaultAdapter), null));
            // Disabled by key, so this adapter is left out whatever its pattern.
            Config.Query<AdapterManagerOptions>().DisabledAdapters.Add("order.off");

            string[] keys = DownloadAdapterManager.ObtainAdaptersInformation(new Uri("http://order.test/a/b.zip")).Select(a => a.Key).ToArray();

            // For .../a/b.zip, ? matches "a" and * matches "b", so order.match comes first. The
            // empty-pattern adapter follows, then "default". The .exe adapter does not match, and
            // the disabled one is left out.
            Assert.Equal(new[] { "order.match", "order.any", "default" }, keys);
        }

        [Fact]
        public void ScanGivesMatchingAbsoluteLinksAndNullWhenThePortIsClosed()
        {
            // The page has a root-relative link, an absolute img src in single quotes, an unquoted
            // .txt link, a duplicate of the first link and a mail link.
            string page = "<a href=\"/files/a.zip\">a</a> <img src='http://other.test/b.zip'> <a href=b.txt>b</a> <a href=\"/files/a.zip\">again</a> <a href=\"mailto:x@y.z\">m</a>";
            HtmlPageScanner scanner = new HtmlPageScanner();
            int port;
            using (TestServer server = new TestServer(url => page))
            {
                port = server.Port;
                Uri[] links = scanner.Scan(new Uri("http://127.0.0.1:" + port + "/list/index.html"), "*.zip").ToArray();

                // "/files/a.zip" is resolved against the page URL's host and port. The duplicate
                // appears once, and the .txt and mail links are filtered out by "*.zip".
                Assert.Equal(new[] { new Uri("http://127.0.0.1:" + port + "/files/a.zip"), new Uri("http://other.test/b.zip") }, links);
                Assert.Null(scanner.Error);
            }

            // The server is disposed here, so its port no longer accepts connections. Scan then
            // returns null and records an Error instead of throwing.
            Assert.Null(scanner.Scan(new Uri("http://127.0.0.1:" + port + "/"), ""));
            Assert.NotNull(scanner.Error);
        }

        [Fact]
        public void DefaultAdapterSavesTheFile()
        {
            // The Default proxy type keeps this request from being routed through a custom proxy
            // left set by another test.
            Config.Query<ProxyOptions>().Type = ProxyType.Default;
            // Any path other than /files/a.zip gets a 404.
            using (TestServer server = new TestServer(url => url == "/files/a.zip" ? "zip bytes" : null))
            {
                Download download = Start("http://127.0.0.1:" + server.Port + "/files/a.zip");

                Assert.Equal(FilterStatus.Finished, download.Status);
                Assert.Equal("zip bytes", File.ReadAllText(download.FilePath));
                // The saved file takes its name from the URL's last segment.
                Assert.Equal("a.zip", Path.GetFileName(download.FilePath));
            }
        }

        [Fact]
        public void MetacafeAdapterSavesTheMediaThroughTheCustomProxy()
        {
            // Registers the built-in site adapters so the watch URL gets its own adapter instead
            // of the default one.
            AdapterRegistration.RegisterAdapters();
            ProxyOptions proxy = Config.Query<ProxyOptions>();
            // The test expects the media request to use the decoded mediaURL, with gdaKey sent as
            // __gda__ and sessionID sent as aksessionid, as the second URL below shows.
            string page = "<embed flashvars=\"mediaURL=http%3A%2F%2Fwww.metacafe.com%2Fmedia%2F7.flv&gdaKey=g1&sessionID=s1\">";
            // Requests sent through a proxy carry the absolute URL, so the server matches full
            // URLs and the real site is never contacted.
            using (TestServer server = new TestServer(url => url == "http://www.metacafe.com/watch/7/my_clip/" ? page
                : url == "http://www.metacafe.com/media/7.flv?__gda__=g1&aksessionid=s1" ? "flv bytes" : null))
            {
                proxy.Type = ProxyType.Custom;
                proxy.ProxyAddress = "127.0.0.1";
                proxy.ProxyPort = server.Port;
                try
                {
                    Download download = Start("http://www.metacafe.com/watch/7/my_clip/");

                    Assert.Equal(AdapterRegistration.METACAFE_KEY, download.Properties.AdapterKey);
                    Assert.Equal(FilterStatus.Finished, download.Status);
                    // The name comes from the watch URL's last segment, "my_clip", plus the
                    // media's .flv extension.
                    Assert.Equal("my_clip.flv", Path.GetFileName(download.FilePath));
                    Assert.Equal("flv bytes", File.ReadAllText(download.FilePath));
                }
                finally
                {
                    // Resets the type even when an assertion fails, because other tests read the
                    // same proxy options.
                    proxy.Type = ProxyType.Default;
                }
            }
        }

        [Fact]
        public void ClosedPortFailsWithTheErrorInTheLog()
        {
            // Port 1 on loopback is expected to refuse the connection.
            Download download = Start("http://127.0.0.1:1/a.zip");

            Assert.Equal(FilterStatus.Failed, download.Status);
            Assert.Contains(download.Log.Entries, e => e.Type == LogEntryType.Error && e.Message.StartsWith("Download failed: "));
        }

        [Fact]
        public void CertificateErrorsFailOnlyWhenTheOptionsSaySo()
        {
            QueueManagerOptions options = Config.Query<QueueManagerOptions>();
            CertificateManager manager = new CertificateManager();
            Log log = new Log();
            // The test expects Subscribe to install the global ServicePointManager validation
            // callback and to write into this log.
            manager.Subscribe(log);
            try
            {
                options.FailOnCertificateErrors = CertificateErrors.RemoteCertificateNameMismatch;
                RemoteCertificateValidationCallback validate = System.Net.ServicePointManager.ServerCertificateValidationCallback;

                // The callback rejects only when the error set contains a flag listed in
                // FailOnCertificateErrors. Mismatch plus chain is rejected, chain errors alone are
                // accepted, and no errors are accepted.
                Assert.False(validate(null, null, null, SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateChainErrors));
                Assert.True(validate(null, null, null, SslPolicyErrors.RemoteCertificateChainErrors));
                Assert.True(validate(null, null, null, SslPolicyErrors.None));
                Assert.Equal(LogEntryType.Warning, log.Entries.First().Type);
            }
            finally
            {
                manager.Unsubscribe();
                // A new instance supplies the default value, which puts back what this test
                // changed.
                options.FailOnCertificateErrors = new QueueManagerOptions().FailOnCertificateErrors;
            }

            // Unsubscribe is expected to clear the process-wide callback.
            Assert.Null(System.Net.ServicePointManager.ServerCertificateValidationCallback);
        }

        internal static Download Start(string url)
        {
            // Each download gets its own new temp folder, so file names never collide between
            // tests.
            DownloadProperties properties = new DownloadProperties { Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName };
            // Fills the properties from the URL, including the adapter key that the proxy test
            // checks.
            new UrlAnalyzer(true).InitializeDownload(properties, null, new Uri(url));
            Download download = new Download(properties);
            download.Run();
            return download;
        }
    }
}
