using System;
using Epic.OnlineServices;
using Epic.OnlineServices.Logging;

namespace Calviren.Platform.EOS;

/// <summary>
/// Helpers shared by the Epic Online Services platform layer.
/// </summary>
internal static class EpicInternalUtility
{
    /// <summary>
    /// Throws an <see cref="EpicNativeException"/> naming the result unless it is <see cref="Result.Success"/>.
    /// </summary>
    public static void ThrowIfNotSuccess(Result result)
    {
        if (result != Result.Success)
        {
            throw new EpicNativeException($"Epic operation failed with result {result}");
        }
    }

    /// <summary>
    /// Throws an <see cref="EpicNativeException"/> naming the operation and the result unless it is
    /// <see cref="Result.Success"/>.
    /// </summary>
    public static void ThrowIfNotSuccess(string operation, Result result)
    {
        if (result != Result.Success)
        {
            throw new EpicNativeException($"Epic operation {operation} failed with result {result}");
        }
    }

    /// <summary>
    /// Maps a <see cref="PlatformLogLevel"/> to the Epic log level of the same name.
    /// </summary>
    public static LogLevel ToNative(this PlatformLogLevel level) => level switch
    {
        PlatformLogLevel.Off => LogLevel.Off,
        PlatformLogLevel.Fatal => LogLevel.Fatal,
        PlatformLogLevel.Error => LogLevel.Error,
        PlatformLogLevel.Warning => LogLevel.Warning,
        PlatformLogLevel.Info => LogLevel.Info,
        PlatformLogLevel.Verbose => LogLevel.Verbose,
        PlatformLogLevel.VeryVerbose => LogLevel.VeryVerbose,
        _ => throw new ArgumentOutOfRangeException(nameof(level), level, null)
    };
}
