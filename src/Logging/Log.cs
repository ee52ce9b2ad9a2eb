using System;
using System.Collections.Generic;
using DordeNia.Startup.Resources;

namespace DordeNia.Logging
{
    /// <summary>
    /// Keeps the entries of one download; entries arrive from the download's worker thread.
    /// </summary>
    public sealed class Log : ILog
    {
        private readonly List<LogEntry> entries = new List<LogEntry>();

        public void AddEntry(LogEntryType type, string key, params object[] args)
        {
            this.AddEntry(new LogEntry(type, string.Format(StringTable.GetString(key), args), key));
        }

        public void AddEntry(LogEntry entry)
        {
            lock (this.entries)
                this.entries.Add(entry);

            EventHandler handler = this.EntryAdded;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public LogEntry[] Entries
        {
            get { lock (this.entries) return this.entries.ToArray(); }
        }

        public event EventHandler EntryAdded;
    }
}
