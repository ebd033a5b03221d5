using System;

namespace Calviren.Platform.EOS;

/// <summary>
/// Thrown when an Epic Online Services operation does not succeed.
/// </summary>
public class EpicNativeException : Exception
{
    /// <summary>
    /// Creates the exception with a message that tells what failed.
    /// </summary>
    public EpicNativeException(string message) : base(message)
    {
    }
}
