using UnityEngine;

namespace Calviren.Platform.EOS;

/// <summary>
/// Writes the platform layer's messages to the game's logger with the "[EPIC] " prefix.
/// </summary>
internal static class EpicLogger
{
    private const string Prefix = "[EPIC] ";

    /// <summary>Logs an error.</summary>
    public static void LogError(string message, Domain domain) => Debug.LogError(Prefix + message);

    /// <summary>Logs a warning.</summary>
    public static void LogWarn(string message, Domain domain) => Debug.LogWarning(Prefix + message);

    /// <summary>Logs an information message.</summary>
    public static void LogInfo(string message, Domain domain) => Debug.Log(Prefix + message);

    /// <summary>Logs a verbose message.</summary>
    public static void LogVerbose(string message, Domain domain) => Debug.Log(Prefix + message);
}
