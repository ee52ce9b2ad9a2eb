/*
 * Tests the UI layer: a URL handed to the activation service over the server channel ends up as a
 * row in the main form's download list. Downloads are filtered by time, status and file type
 * through DownloadPage.Matches. Notification popups take their colors and their on or off state
 * from NotificationOptions. The notification test changes shared options and puts the defaults
 * back at its end.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DordeNia.Configuration;
using DordeNia.DownloadManager.Configuration;
using DordeNia.DownloadManager.Presentation;
using DordeNia.DownloadManager.Scheduling;
using DordeNia.Startup;
using DordeNia.Startup.Activation;
using DordeNia.Workspace.ComponentModel;
using DordeNia.Workspace.Forms;
using Xunit;

namespace DordeNia.Tests
{
    public class PresentationTests
    {
        [Fact]
        public void UrlHandedOverIpcIsQueued()
        {
            using (MainForm form = new MainForm())
            {
                // The form is set as the program's main form, and its download page is created and
                // shown before the server channel opens.
                Program.Environment.MainForm = form;
                form.ChangeCurrentPage(Page.DownloadManager);
                form.Show();
                using (new ServerChannel())
                {
                    // Activator.GetObject returns a remoting proxy for the service at that URL.
                    IActivationService service = (IActivationService)Activator.GetObject(typeof(IActivationService), ServerChannel.SERVICE_URL);
                    // The call runs on a pool thread while this thread pumps messages. Without the
                    // pumping, any work the call marshals to the UI thread could not run.
                    Task call = Task.Run(() => service.AddUrl("http://127.0.0.1:1/ipc.zip"));
                    while (!call.IsCompleted)
                        Application.DoEvents();

                    // A null exception means the remote call finished without a fault.
                    Assert.Null(call.Exception);
                }

                ListView queue = form.CurrentPage.Controls.OfType<ListView>().Single();
                ListViewItem row = queue.Items.Cast<ListViewItem>().Single();
                Assert.EndsWith("ipc.zip", row.Text);
                // The row text ends with the file name, and the second column holds the full URL.
                Assert.Equal("http://127.0.0.1:1/ipc.zip", row.SubItems[1].Text);
            }
        }

        [Fact]
        public void RowsAreFilteredByTimeStatusAndFileType()
        {
            // Both downloads target port 1 and fail, which is why the Failed filter below matches
            // them.
            Download video = NetworkTests.Start("http://127.0.0.1:1/movie.MP4");
            Download other = NetworkTests.Start("http://127.0.0.1:1/notes");
            DownloadManagerDisplayOptions options = new DownloadManagerDisplayOptions();
            DateTime now = DateTime.Now;

            Assert.True(DownloadPage.Matches(video, options, now));
            // With default options the video matches now but not eight days later, so the default
            // time window is shorter than that.
            Assert.False(DownloadPage.Matches(video, options, now.AddDays(8)));
            options.FilterTime = TimePeriod.All;
            Assert.True(DownloadPage.Matches(video, options, now.AddDays(8)));
            options.FilterTime = TimePeriod.Today;
            // now.Date.AddDays(1) is the first moment of tomorrow, which Today already excludes.
            Assert.False(DownloadPage.Matches(video, options, now.Date.AddDays(1)));

            options.FilterStatus = FilterStatus.Finished;
            Assert.False(DownloadPage.Matches(video, options, now));
            options.FilterStatus = FilterStatus.Failed;
            Assert.True(DownloadPage.Matches(video, options, now));

            // "movie.MP4" counts as Video despite its upper-case extension, and "notes", which has
            // no extension, counts as Misc.
            options.FilterFileType = FileType.Music;
            Assert.False(DownloadPage.Matches(video, options, now));
            options.FilterFileType = FileType.Video;
            Assert.True(DownloadPage.Matches(video, options, now));
            Assert.False(DownloadPage.Matches(other, options, now));
            options.FilterFileType = FileType.Misc;
            Assert.True(DownloadPage.Matches(other, options, now));
        }

        [Fact]
        public void EachEventShowsItsPopupWhenEnabled()
        {
            NotificationOptions options = Config.Query<NotificationOptions>();
            options.CompleteForeColor = Color.White;
            // DownloadFailed is left out, so its Notify call below returns null.
            options.EnabledNotifications = Notifications.DownloadAdded | Notifications.ManyDownloadAdded | Notifications.DownloadCompleted;

            using (NotificationWindow added = NotificationWindow.Notify(Notifications.DownloadAdded, "{0}", "a.zip"))
            using (NotificationWindow many = NotificationWindow.Notify(Notifications.ManyDownloadAdded, "{0}", 2))
            using (NotificationWindow completed = NotificationWindow.Notify(Notifications.DownloadCompleted, "{0}", "a.zip"))
            {
                Assert.Equal(options.AddBackColor, added.BackColor);
                // The event for many added downloads shares the added color.
                Assert.Equal(options.AddBackColor, many.BackColor);
                // The "{0}" format applied to 2 gives the first control the text "2".
                Assert.Equal("2", many.Controls[0].Text);
                Assert.Equal(options.CompleteBackColor, completed.BackColor);
                Assert.Equal(Color.White, completed.ForeColor);
                Assert.True(added.TopMost);
                Assert.Null(NotificationWindow.Notify(Notifications.DownloadFailed, "{0}", "b.zip"));
            }

            // Enabling only DownloadFailed lets that popup appear with the failed color.
            options.EnabledNotifications = Notifications.DownloadFailed;
            using (NotificationWindow failed = NotificationWindow.Notify(Notifications.DownloadFailed, "{0}", "b.zip"))
                Assert.Equal(options.FailedBackColor, failed.BackColor);

            // Values from fresh instances restore the defaults in the shared options for later
            // tests.
            Config.Query<NotificationOptions>().CompleteForeColor = new NotificationOptions().CompleteForeColor;
            options.EnabledNotifications = new NotificationOptions().EnabledNotifications;
        }
    }
}
