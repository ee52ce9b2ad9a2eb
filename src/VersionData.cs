using System;

/// <summary>Provides project version information.</summary>
public static class VersionData
{
    /// <summary>Version associated with this build.</summary>
    public const string Version = "1.0.8.758";
}
