namespace DordeNia.Logging
{
    public interface ILog
    {
        void AddEntry(LogEntryType type, string key, params object[] args);

        void AddEntry(LogEntry entry);
    }
}
