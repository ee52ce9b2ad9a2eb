/*
 * Accepts URLs and activation requests through IActivationService, and as a MarshalByRefObject it
 * can be called by reference across application domain or remoting boundaries. Calls may arrive on
 * a thread other than the UI thread, so all work on the main form is handed to it with Invoke.
 * AddUrl waits until the main form exists and has a window handle, while Activate does nothing if
 * the form is not ready yet.
 */
using System;
using System.Windows.Forms;
using DordeNia.DownloadManager.Presentation;
using DordeNia.DownloadManager.Analyzation;
using System.Threading;
using DordeNia.Workspace.ComponentModel;
using DordeNia.DownloadManager.Network.ObjectModel;

namespace DordeNia.Startup.Activation
{
    public class ActivationService : MarshalByRefObject, IActivationService
    {
        public void AddUrl(string url)
        {
            InternalAddUrl(url);
        }

        public void Ping()
        {
        }

        public void Activate()
        {
            if (Program.Environment.MainForm != null && Program.Environment.MainForm.IsHandleCreated)
                Program.Environment.MainForm.Invoke(new MethodInvoker(Program.Environment.MainForm.Activate));
        }

        private void InternalAddUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return;

            MethodInvoker action = new MethodInvoker(
                delegate
                {
                    Uri uri;
                    // Only absolute URIs are accepted, so a relative or malformed string is
                    // dropped without any message.
                    if (Uri.TryCreate(url, UriKind.Absolute, out uri))
                    {
                        var downloadProperties = new DownloadProperties
                        {
                            Url = uri
                        };

                        var urlAnalyzer = new UrlAnalyzer(true);
                        urlAnalyzer.InitializeDownload(downloadProperties, null, uri);

                        Program.Environment.MainForm.ChangeCurrentPage(Page.DownloadManager);
                        // The cast relies on ChangeCurrentPage having made the download page
                        // current.
                        DownloadPage downloadPage = (DownloadPage)Program.Environment.MainForm.CurrentPage;
                        downloadPage.ConfigureDownloads(new DownloadProperties[] { downloadProperties });
                    }
                });
            // A copy that is still starting has no main form or handle yet, so the URL waits for them.
            while (Program.Environment.MainForm == null || !Program.Environment.MainForm.IsHandleCreated)
                Thread.Sleep(100);

            Program.Environment.MainForm.Invoke(action);
        }
    }
}
