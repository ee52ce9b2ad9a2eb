using System;

namespace DordeNia.Logging
{
    public sealed class LogEntry
    {
        public LogEntry(LogEntryType type, string message, string category)
        {
            this.Type = type;
            this.Message = message;
            this.Category = category;
            this.Date = DateTime.Now;
        }

        public LogEntryType Type { get; private set; }

        public string Message { get; private set; }

        public string Category { get; private set; }

        public DateTime Date { get; private set; }
    }
}
