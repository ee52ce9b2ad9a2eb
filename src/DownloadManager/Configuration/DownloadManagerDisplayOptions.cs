/*
 * Holds the display settings of the download manager: which queue columns show, icons, scrolling,
 * the default action and the time, status and file-type filters. Most properties are
 * auto-properties with defaults set in the constructor. The three filter properties keep backing
 * fields and raise FilterChanged only when an assignment changes the value, so assigning the
 * current value again raises nothing.
 */
using System;
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
	[Options(Category="DownloadManagerDisplayOptions.Category", ShortName="DownloadManagerDisplayOptions.ShortName", LongName="DownloadManagerDisplayOptions.LongName")]
	public sealed class DownloadManagerDisplayOptions : Options
	{
		public DownloadManagerDisplayOptions()
		{
            AllowRegroupColumns = AllowResizeColumns = true;

            // Six columns are on by default, and any QueueColumns flag not combined here starts
            // hidden.
            QueueColumns = QueueColumns.TimeLeft | QueueColumns.Downloaded
				| QueueColumns.Speed | QueueColumns.Connections | QueueColumns.DownloadPosition
				| QueueColumns.Date;

			DisplaySpeedChangeIcon = true;
			DisplayPriorityIcon = false;

			QueueScroll = DownloadQueueScroll.Always;
			DefaultAction = DefaultAction.ShowProperties;

			// These go through the setters, so each value that differs from its field's default
			// calls OnFilterChanged. No handler can be attached yet, so nothing is raised.
			FilterTime = TimePeriod.OneWeek;
			FilterStatus = FilterStatus.Default;
			FilterFileType = FileType.All;
            syncRoot = new object();
		}

		private TimePeriod _filterTime;
		private FilterStatus _filterStatus;
		private FileType _filterFileType;
		
		[Editor("DownloadManagerDisplayOptions.ShowFileNameOnly")]
		public bool ShowFileNameOnly
		{
			get;
			set;
		}

		[Editor("DownloadManagerDisplayOptions.DefaultAction")]
		public DefaultAction DefaultAction
		{
			get;
			set;
		}

		[Editor("DownloadManagerDisplayOptions.QueueScroll")]
		public DownloadQueueScroll QueueScroll
		{
			get;
			set;
		}

		[Editor("DownloadManagerDisplayOptions.DisplayPriorityIcon")]
		public bool DisplayPriorityIcon
		{
			get;
			set;
		}

		[Editor("DownloadManagerDisplayOptions.DisplaySpeedChangeIcon")]
		public bool DisplaySpeedChangeIcon
		{
			get;
			set;
		}

		[Editor("DownloadManagerDisplayOptions.AllowResizeColumns")]
		public bool AllowResizeColumns
		{
			get;
			set;
		}

		[Editor("DownloadManagerDisplayOptions.AllowRegroupColumns")]
		public bool AllowRegroupColumns
		{
			get;
			set;
		}

		[Editor("DownloadManagerDisplayOptions.FilterTime")]
		public TimePeriod FilterTime
		{
			get { return _filterTime; }
			set
			{
				if (_filterTime != value)
				{
					_filterTime = value;
					OnFilterChanged();
				}
			}
		}

        [Editor("DownloadManagerDisplayOptions.QueueColumns", Editor = PropertyEditor.FlagsEditor, ColSpan = true, Height = 100)]
		public QueueColumns QueueColumns
		{
			get;
			set;
		}

		/// <summary>
		/// This property and the two filter properties after it carry no Editor attribute, unlike
		/// the ones above.
		/// </summary>
		public bool ShowNavigationPane
		{
			get;
			set;
		}

		public FilterStatus FilterStatus
		{
			get { return _filterStatus; }
			set { if (_filterStatus != value) { _filterStatus = value; OnFilterChanged(); } }
		}

		public FileType FilterFileType
		{
			get { return _filterFileType; }
			set { if (_filterFileType != value) { _filterFileType = value; OnFilterChanged(); }}
		}

		public event EventHandler FilterChanged;

		/// <summary>
		/// Copying the delegate into a local first means that a handler removed on another thread
		/// between the null check and the call cannot cause a NullReferenceException.
		/// </summary>
		private void OnFilterChanged()
		{
			EventHandler handler = FilterChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

        object syncRoot;
	}
}
