using System.Text;

namespace Calviren.Platform;

/// <summary>
/// An ID that a platform's SDK uses natively.
/// </summary>
public abstract record NativeID
{
    /// <summary>Whether this ID holds a usable value.</summary>
    public abstract bool Valid { get; }

    /// <summary>The text form of this ID's value.</summary>
    public abstract string StringValue { get; }

    /// <summary>Prints no members of its own; derived IDs print their value.</summary>
    protected virtual bool PrintMembers(StringBuilder builder) => false;
}

/// <summary>A platform's native ID of a user.</summary>
public abstract record NativeUserID : NativeID;

/// <summary>A platform's native ID of an achievement.</summary>
public abstract record NativeAchievementID : NativeID;

/// <summary>A platform's native ID of downloadable content.</summary>
public abstract record NativeDLCID : NativeID;
