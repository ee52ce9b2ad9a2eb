/*
 * Settings for download notifications: which events raise one, how long a notice stays, whether it
 * fades in, and back and fore colours for added, completed and failed downloads. The Options
 * attribute and each Editor attribute carry keys of the form Class.Member rather than literal
 * text. A new instance starts with four events enabled, a Sec6 display time, fade-in on, and Black
 * text on a dark grey, sea green or salmon background.
 */
namespace DordeNia.DownloadManager.Configuration {
    using System;
    using System.Drawing;

    using DordeNia.Configuration.ComponentModel;

    [Options(
        Category = "NotificationOptions.Category",
        LongName = "NotificationOptions.LongName",
        ShortName = "NotificationOptions.ShortName"
    )]
    public sealed class NotificationOptions : Options {
        /// <summary>
        /// Backing field for AddBackColor; the property only stores and returns it, so it behaves
        /// like the auto-properties beside it.
        /// </summary>
        private Color _addBackColor;
        
        public NotificationOptions() {
            // EnabledNotifications is a bit set, so these four flags are ORed together and any
            // flag not listed here starts off.
            this.EnabledNotifications = Notifications.DownloadAdded | Notifications.ManyDownloadAdded | Notifications.DownloadFailed | Notifications.DownloadCompleted;
            this.DisplayTime = NotificationDisplayTime.Sec6;
            this.UseFadeIn = true;
            this.AddBackColor = Color.DarkGray;
            this.AddForeColor = Color.Black;
            this.CompleteBackColor = Color.DarkSeaGreen;
            this.CompleteForeColor = Color.Black;
            this.FailedBackColor = Color.DarkSalmon;
            this.FailedForeColor = Color.Black;
        }
        
        [Editor("NotificationOptions.DisplayTime")]
        public NotificationDisplayTime DisplayTime { get; set; }
        
        [Editor("NotificationOptions.UseFadeIn")]
        public Boolean UseFadeIn { get; set; }
        
        [Editor("NotificationOptions.AddBackColor")]
        public Color AddBackColor {
            get { return _addBackColor; }
            set { _addBackColor = value; }
        }
        
        [Editor("NotificationOptions.AddForeColor")]
        public Color AddForeColor { get; set; }
        
        [Editor("NotificationOptions.CompleteBackColor")]
        public Color CompleteBackColor { get; set; }
        
        [Editor("NotificationOptions.CompleteForeColor")]
        public Color CompleteForeColor { get; set; }
        
        [Editor("NotificationOptions.FailedBackColor")]
		public Color FailedBackColor { get; set; }
        
        [Editor("NotificationOptions.FailedForeColor")]
		public Color FailedForeColor { get; set; }

        /// <summary>
        /// Spans both columns at a height of 70 and uses the flags editor, so several Notifications
        /// bits can be ticked in one control.
        /// </summary>
        [Editor("NotificationOptions.EnabledNotifications", ColSpan=true, Height=70, Editor=PropertyEditor.FlagsEditor)]
        public Notifications EnabledNotifications { get; set; }
    }
}
