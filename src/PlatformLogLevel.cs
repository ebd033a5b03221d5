namespace Calviren.Platform;

/// <summary>
/// Log levels of a platform's SDK, from none to the most detailed.
/// </summary>
public enum PlatformLogLevel
{
    /// <summary>No log messages.</summary>
    Off,
    /// <summary>Fatal errors only.</summary>
    Fatal,
    /// <summary>Errors and above.</summary>
    Error,
    /// <summary>Warnings and above.</summary>
    Warning,
    /// <summary>Information and above.</summary>
    Info,
    /// <summary>Verbose messages and above.</summary>
    Verbose,
    /// <summary>Every message.</summary>
    VeryVerbose
}
