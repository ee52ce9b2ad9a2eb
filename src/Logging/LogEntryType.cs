namespace DordeNia.Logging
{
    public enum LogEntryType
    {
        Information,

        Warning,

        Success,

        Error
    }
}
