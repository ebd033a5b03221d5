using System;
using System.Text;
using Epic.OnlineServices;

namespace Calviren.Platform.EOS;

/// <summary>
/// Native ID for a user (<see cref="NativeUserID"/>) used by Epic Online Services.
/// </summary>
/// <param name="Value">The Epic Online Services API value of this native ID.</param>
/// <seealso cref="NativeUserID"/>
public record EpicNativeUserID (EpicAccountId Value) : NativeUserID
{
    /// <inheritdoc />
    public override bool Valid => Value?.IsValid() == true;

    /// <inheritdoc />
    public override string StringValue => Value.ToString();

    /// <inheritdoc />
    public override string ToString()
    {
        // The record's own ToString is overridden so the output keeps the form "EpicNativeUserID {
        // ... }" while PrintMembers adds the Value member.
        StringBuilder builder = new StringBuilder();
        builder.Append(nameof(EpicNativeUserID));
        builder.Append(" { ");
        // A trailing space is added only when members were written, giving "{ Value = x }" with
        // content and "{ }" without.
        if (PrintMembers(builder)) builder.Append(' ');
        builder.Append('}');
        return builder.ToString();
    }

    /// <inheritdoc />
    protected override bool PrintMembers(StringBuilder builder)
    {
        // Members printed by the base record come first, and the separator goes in only if the
        // base actually wrote something.
        if (base.PrintMembers(builder))
            builder.Append(", ");

        builder.Append("Value = ");
        // A null Value appends nothing, so an unset account prints as "Value = " with no text
        // after it.
        builder.Append(Value);

        // This always returns true because Value is always written, so ToString always adds the
        // space before the closing brace.
        return true;
    }
}

/// <summary>
/// Native ID for an achievement (<see cref="NativeAchievementID"/>) used by Epic Online
/// Services.
/// </summary>
/// <param name="Value">The Epic Online Services API value of this native ID.</param>
/// <remarks>
/// Epic has defined IDs to be strings (instead of integers or similar).
/// </remarks>
/// <seealso cref="NativeAchievementID"/>
public record EpicNativeAchievementID (string Value) : NativeAchievementID
{
    /// <inheritdoc />
    public override bool Valid => Value != null;

    /// <returns>The internal String value of this ID.</returns>
    public static implicit operator string(EpicNativeAchievementID id) => id.Value;

    /// <inheritdoc />
    public override string StringValue => Value;

    /// <inheritdoc />
    public override string ToString()
    {
        // This builds the same "TypeName { members }" form as the user ID, naming this record
        // type.
        StringBuilder builder = new StringBuilder();
        builder.Append(nameof(EpicNativeAchievementID));
        builder.Append(" { ");
        if (PrintMembers(builder)) builder.Append(' ');
        builder.Append('}');
        return builder.ToString();
    }

    /// <inheritdoc />
    protected override bool PrintMembers(StringBuilder builder)
    {
        // The base record's members come first, with a comma between them and Value only when the
        // base wrote any.
        if (base.PrintMembers(builder))
            builder.Append(", ");

        builder.Append("Value = ");
        // The raw achievement string is printed without quotes, so an empty ID appears as "Value =
        // " with nothing after it.
        builder.Append(Value);

        return true;
    }

    /// <summary>
    /// Cache of all <see cref="EpicNativeAchievementID"/>s that have been requested
    /// so far.
    /// </summary>
    public static readonly NativeIDCache<EpicNativeAchievementID, string> Cache = new(value => new(value));
}

/// <summary>
/// Native ID for downloadable content (<see cref="NativeDLCID"/>) used by Epic Online
/// Services.
/// </summary>
/// <param name="Value">The Epic Online Services API value of this native ID.</param>
/// <seealso cref="NativeDLCID"/>
public record EpicNativeDLCID (string Value) : NativeDLCID
{
    /// <inheritdoc />
    public override bool Valid => Value != null;

    /// <returns>The internal String value of this ID.</returns>
    public static implicit operator string(EpicNativeDLCID id) => id.Value;

    /// <inheritdoc />
    public override string StringValue => Value;

    /// <inheritdoc />
    public override string ToString()
    {
        // This builds the same "TypeName { members }" form as the other IDs, naming the DLC record
        // type.
        StringBuilder builder = new StringBuilder();
        builder.Append(nameof(EpicNativeDLCID));
        builder.Append(" { ");
        if (PrintMembers(builder)) builder.Append(' ');
        builder.Append('}');
        return builder.ToString();
    }

    /// <inheritdoc />
    protected override bool PrintMembers(StringBuilder builder)
    {
        // The base record's members come first, with a comma added only when the base wrote any.
        if (base.PrintMembers(builder))
            builder.Append(", ");

        builder.Append("Value = ");
        // The raw DLC string is printed unquoted, so a null or empty ID leaves nothing after
        // "Value = ".
        builder.Append(Value);

        return true;
    }

    /// <summary>
    /// Cache of all <see cref="EpicNativeDLCID"/>s that have been requested so far.
    /// </summary>
    public static readonly NativeIDCache<EpicNativeDLCID, string> Cache = new(value => new(value));
}
