namespace Calviren.Platform;

/// <summary>
/// The languages a game can run in.
/// </summary>
public enum PlatformLanguage
{
    /// <summary>Arabic.</summary>
    Arabic,
    /// <summary>Chinese in simplified script.</summary>
    ChineseSimplified,
    /// <summary>Chinese in traditional script.</summary>
    ChineseTraditional,
    /// <summary>Danish.</summary>
    Danish,
    /// <summary>Dutch.</summary>
    Dutch,
    /// <summary>English (United States).</summary>
    English,
    /// <summary>English (United Kingdom).</summary>
    EnglishUK,
    /// <summary>Finnish.</summary>
    Finnish,
    /// <summary>French.</summary>
    French,
    /// <summary>German.</summary>
    German,
    /// <summary>Italian.</summary>
    Italian,
    /// <summary>Japanese.</summary>
    Japanese,
    /// <summary>Korean.</summary>
    Korean,
    /// <summary>Norwegian.</summary>
    Norwegian,
    /// <summary>Polish.</summary>
    Polish,
    /// <summary>Portuguese (Brazil).</summary>
    PortugueseBrazil,
    /// <summary>Russian.</summary>
    Russian,
    /// <summary>Spanish (Latin America).</summary>
    SpanishLatinAmerica,
    /// <summary>Spanish (Spain).</summary>
    SpanishSpain,
    /// <summary>Swedish.</summary>
    Swedish,
    /// <summary>Turkish.</summary>
    Turkish
}
