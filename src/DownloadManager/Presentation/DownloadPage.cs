using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DordeNia.Configuration;
using DordeNia.Configuration.ComponentModel;
using DordeNia.DownloadManager.Configuration;
using DordeNia.DownloadManager.Network.ObjectModel;
using DordeNia.DownloadManager.Scheduling;
using DordeNia.Logging;
using DordeNia.Startup.Resources;

namespace DordeNia.DownloadManager.Presentation
{
    /// <summary>The download queue, and under it the log of the selected download.</summary>
    public sealed class DownloadPage : UserControl
    {
        private static readonly Dictionary<FileType, string> extensions = new Dictionary<FileType, string>
        {
            { FileType.Video, ".avi.flv.mkv.mov.mp4.mpeg.mpg.webm.wmv." },
            { FileType.Music, ".aac.flac.m4a.mp3.ogg.wav.wma." },
            { FileType.Software, ".deb.exe.msi.rpm." },
            { FileType.Documents, ".doc.docx.odt.pdf.rtf.txt.xls.xlsx." },
            { FileType.Archive, ".7z.bz2.gz.rar.tar.xz.zip." },
            { FileType.WebPages, ".asp.htm.html.php." },
            { FileType.Pictures, ".bmp.gif.jpeg.jpg.png.svg." }
        };

        private readonly ListView queue = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        private readonly ListBox log = new ListBox { Dock = DockStyle.Bottom, Height = 120, HorizontalScrollbar = true };
        private readonly List<Download> downloads = new List<Download>();
        private readonly List<QueueColumns> columns = new List<QueueColumns>();
        private readonly Timer timer = new Timer { Interval = 1000 };
        private readonly Timer addTimer = new Timer { Interval = 500 };
        private readonly List<DownloadProperties> added = new List<DownloadProperties>();
        private readonly DownloadManagerDisplayOptions display = Config.Query<DownloadManagerDisplayOptions>();

        public DownloadPage()
        {
            this.Controls.Add(this.queue);
            this.Controls.Add(new Splitter { Dock = DockStyle.Bottom });
            this.Controls.Add(this.log);
            this.queue.SelectedIndexChanged += delegate { this.ShowLog(); };
            this.queue.DoubleClick += delegate { this.DoDefaultAction(); };
            this.queue.ColumnWidthChanging += (sender, e) =>
            {
                if (!this.display.AllowResizeColumns)
                {
                    e.Cancel = true;
                    e.NewWidth = this.queue.Columns[e.ColumnIndex].Width;
                }
            };
            this.timer.Tick += delegate { this.UpdateRows(); };
            this.timer.Start();
            this.addTimer.Tick += delegate { this.NotifyAdded(); };
            this.display.FilterChanged += delegate { this.ApplyDisplayOptions(); };
            this.ApplyDisplayOptions();
        }

        /// <summary>Puts each download in the queue and starts it.</summary>
        public void ConfigureDownloads(DownloadProperties[] properties)
        {
            foreach (DownloadProperties p in properties)
            {
                p.Folder = p.Folder ?? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "Downloads");
                Directory.CreateDirectory(p.Folder);
                Download download = new Download(p);
                download.StatusChanged += this.DownloadStatusChanged;
                download.Log.EntryAdded += delegate { this.Post(this.ShowLog); };
                this.downloads.Add(download);
                download.Start();
                if (Matches(download, this.display, DateTime.Now))
                {
                    ListViewItem item = this.queue.Items.Add(this.CreateRow(download));
                    if (this.display.QueueScroll != DownloadQueueScroll.Never)
                        item.EnsureVisible();
                }
            }

            this.added.AddRange(properties);
            this.addTimer.Stop();
            this.addTimer.Start();
        }

        /// <summary>Sets the columns and the rows anew from DownloadManagerDisplayOptions.</summary>
        public void ApplyDisplayOptions()
        {
            this.queue.AllowColumnReorder = this.display.AllowRegroupColumns;
            this.queue.Columns.Clear();
            this.queue.Columns.Add(StringTable.GetString("Queue.FileName"), 200);
            this.queue.Columns.Add(StringTable.GetString("Queue.Url"), 250);
            this.queue.Columns.Add(StringTable.GetString("Queue.Status"), 80);
            this.columns.Clear();
            foreach (QueueColumns column in Enum.GetValues(typeof(QueueColumns)))
            {
                if (column != QueueColumns.None && (this.display.QueueColumns & column) == column)
                {
                    this.columns.Add(column);
                    this.queue.Columns.Add(column.ToDisplayString(), 90);
                }
            }

            this.queue.Items.Clear();
            foreach (Download download in this.downloads.Where(d => Matches(d, this.display, DateTime.Now)))
                this.queue.Items.Add(this.CreateRow(download));
        }

        /// <summary>Whether the row passes the time, status and file type filters.</summary>
        internal static bool Matches(Download download, DownloadManagerDisplayOptions options, DateTime now)
        {
            DateTime from = options.FilterTime == TimePeriod.Today ? now.Date
                : options.FilterTime == TimePeriod.OneWeek ? now.AddDays(-7)
                : options.FilterTime == TimePeriod.OneMonth ? now.AddMonths(-1) : DateTime.MinValue;
            if (download.Added < from)
                return false;

            if (options.FilterStatus != FilterStatus.Default && download.Status != options.FilterStatus)
                return false;

            string extension = Path.GetExtension(download.FilePath).ToLowerInvariant() + ".";
            FileType type = extensions.Where(e => extension.Length > 1 && e.Value.Contains(extension)).Select(e => e.Key).DefaultIfEmpty(FileType.Misc).First();
            return options.FilterFileType == FileType.All || options.FilterFileType == type;
        }

        private ListViewItem CreateRow(Download download)
        {
            ListViewItem item = new ListViewItem { Tag = download };
            this.FillRow(item);
            return item;
        }

        private void FillRow(ListViewItem item)
        {
            Download d = (Download)item.Tag;
            double seconds = (DateTime.Now - d.Added).TotalSeconds;
            long speed = seconds > 0 ? (long)(d.Received / seconds) : 0;
            List<string> values = new List<string>
            {
                this.display.ShowFileNameOnly ? Path.GetFileName(d.FilePath) : d.FilePath,
                d.Properties.Url.ToString(),
                d.Status.ToDisplayString()
            };
            foreach (QueueColumns column in this.columns)
            {
                switch (column)
                {
                    case QueueColumns.TimeLeft:
                        values.Add(d.Status == FilterStatus.Started && speed > 0 && d.Length > 0 ? TimeSpan.FromSeconds((d.Length - d.Received) / speed).ToString() : string.Empty);
                        break;
                    case QueueColumns.Downloaded:
                        values.Add(d.Received.ToString());
                        break;
                    case QueueColumns.Speed:
                        values.Add(d.Status == FilterStatus.Started ? speed + " B/s" : string.Empty);
                        break;
                    case QueueColumns.Connections:
                        values.Add(d.Status == FilterStatus.Started ? "1" : "0");
                        break;
                    case QueueColumns.DownloadPosition:
                        values.Add((this.downloads.IndexOf(d) + 1).ToString());
                        break;
                    default:
                        values.Add(d.Added.ToString());
                        break;
                }
            }

            item.SubItems.Clear();
            item.Text = values[0];
            for (int i = 1; i < values.Count; i++)
                item.SubItems.Add(values[i]);
        }

        /// <summary>Refreshes the running rows; a status change fills a row's final state.</summary>
        private void UpdateRows()
        {
            foreach (ListViewItem item in this.queue.Items.Cast<ListViewItem>().Where(i => ((Download)i.Tag).Status == FilterStatus.Started))
                this.FillRow(item);
        }

        private void DownloadStatusChanged(object sender, EventArgs e)
        {
            Download download = (Download)sender;
            if (download.Status == FilterStatus.Started)
                return;

            this.Post(delegate
            {
                ListViewItem item = this.queue.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Tag == download);
                bool matches = Matches(download, this.display, DateTime.Now);
                if (item != null && !matches)
                    item.Remove();
                else if (item == null && matches)
                    item = this.queue.Items.Add(this.CreateRow(download));

                if (matches)
                {
                    this.FillRow(item);
                    if (this.display.QueueScroll == DownloadQueueScroll.Always)
                        item.EnsureVisible();
                }

                if (download.Status == FilterStatus.Finished)
                    NotificationWindow.Notify(Notifications.DownloadCompleted, StringTable.GetString("Notifications.Completed"), Path.GetFileName(download.FilePath));
                else
                    NotificationWindow.Notify(Notifications.DownloadFailed, StringTable.GetString("Notifications.Failed"), Path.GetFileName(download.FilePath));
            });
        }

        /// <summary>Runs the action on the window's thread; a download's thread calls this.</summary>
        private void Post(MethodInvoker action)
        {
            if (this.IsHandleCreated)
                this.BeginInvoke(action);
        }

        /// <summary>One popup for the downloads added at once, each URL of a start coming on its own.</summary>
        private void NotifyAdded()
        {
            this.addTimer.Stop();
            if (this.added.Count == 1)
                NotificationWindow.Notify(Notifications.DownloadAdded, StringTable.GetString("Notifications.Added"), this.added[0].FileName);
            else if (this.added.Count > 1)
                NotificationWindow.Notify(Notifications.ManyDownloadAdded, StringTable.GetString("Notifications.ManyAdded"), this.added.Count);

            this.added.Clear();
        }

        private void ShowLog()
        {
            this.log.Items.Clear();
            if (this.queue.SelectedItems.Count == 0)
                return;

            foreach (LogEntry entry in ((Download)this.queue.SelectedItems[0].Tag).Log.Entries)
                this.log.Items.Add(entry.Date.ToLongTimeString() + "  " + entry.Type + "  " + entry.Message.Replace(System.Environment.NewLine, "  "));
        }

        private void DoDefaultAction()
        {
            Download d = (Download)this.queue.SelectedItems[0].Tag;
            bool finished = d.Status == FilterStatus.Finished;
            DefaultAction action = this.display.DefaultAction;
            if (action == DefaultAction.OpenFolder || (action == DefaultAction.FileOrFolder && !finished))
                Process.Start(d.Properties.Folder);
            else if (action != DefaultAction.ShowProperties && finished)
                Process.Start(d.FilePath);
            else
                new Form { Text = d.Properties.FileName, Controls = { new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = d.Properties } } }.Show(this);
        }
    }
}
