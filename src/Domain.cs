namespace Calviren.Platform;

/// <summary>
/// The domain a log message belongs to.
/// </summary>
public readonly struct Domain
{
}
