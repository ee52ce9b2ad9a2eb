using System;
using System.Drawing;
using System.Windows.Forms;
using DordeNia.Configuration;
using DordeNia.DownloadManager.Configuration;

namespace DordeNia.DownloadManager.Presentation
{
    /// <summary>A popup near the lower right corner of the screen that tells of one event.</summary>
    public sealed class NotificationWindow : Form
    {
        private const int FADE_IN_TIME = 500;

        private static int open;

        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly int displayTime;
        private int elapsed;

        private NotificationWindow(string text, NotificationOptions options)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.StartPosition = FormStartPosition.Manual;
            this.Size = new Size(280, 70);
            this.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            this.Location = new Point(area.Right - this.Width - 10, area.Bottom - (this.Height + 10) * ++open);
            this.Opacity = options.UseFadeIn ? 0 : 1;
            this.displayTime = (int)options.DisplayTime;
            this.timer.Tick += this.TimerTick;
        }

        /// <summary>Shows the popup of an event that NotificationOptions enable, in its colours.</summary>
        public static NotificationWindow Notify(Notifications notification, string format, params object[] args)
        {
            NotificationOptions options = Config.Query<NotificationOptions>();
            if ((options.EnabledNotifications & notification) == 0)
                return null;

            NotificationWindow window = new NotificationWindow(string.Format(format, args), options);
            window.BackColor = notification == Notifications.DownloadCompleted ? options.CompleteBackColor
                : notification == Notifications.DownloadFailed ? options.FailedBackColor : options.AddBackColor;
            window.ForeColor = notification == Notifications.DownloadCompleted ? options.CompleteForeColor
                : notification == Notifications.DownloadFailed ? options.FailedForeColor : options.AddForeColor;
            window.Show();
            return window;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.timer.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            this.timer.Dispose();
            open--;
            base.OnFormClosed(e);
        }

        private void TimerTick(object sender, EventArgs e)
        {
            this.elapsed += this.timer.Interval;
            if (this.Opacity < 1)
                this.Opacity = Math.Min(1.0, (double)this.elapsed / FADE_IN_TIME);

            if (this.elapsed >= this.displayTime)
                this.Close();
        }
    }
}
