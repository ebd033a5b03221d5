using System;
using System.Collections.Concurrent;

namespace Calviren.Platform;

/// <summary>
/// Keeps one native ID for each value that has been requested so far; safe to use from several threads.
/// </summary>
/// <typeparam name="TID">The native ID type.</typeparam>
/// <typeparam name="TValue">The SDK's value that the ID wraps.</typeparam>
public class NativeIDCache<TID, TValue>
{
    private readonly ConcurrentDictionary<TValue, TID> ids = new();
    private readonly Func<TValue, TID> factory;

    /// <summary>
    /// Creates a cache that makes each ID through <paramref name="factory"/> on its first request.
    /// </summary>
    public NativeIDCache(Func<TValue, TID> factory)
    {
        this.factory = factory;
    }

    /// <summary>
    /// Gets the ID for <paramref name="value"/>: the same instance on every request.
    /// </summary>
    public TID Get(TValue value) => ids.GetOrAdd(value, factory);
}
