using System;
using System.Collections.Generic;

namespace Calviren.Platform;

/// <summary>
/// Parses ISO language codes into <see cref="PlatformLanguage"/>s.
/// </summary>
public static class PlatformLanguageUtility
{
    private static readonly Dictionary<string, PlatformLanguage> ISOCodeToLanguage = new(StringComparer.OrdinalIgnoreCase)
    {
        ["ar"] = PlatformLanguage.Arabic,
        ["zh-Hans"] = PlatformLanguage.ChineseSimplified,
        ["zh-Hant"] = PlatformLanguage.ChineseTraditional,
        ["da"] = PlatformLanguage.Danish,
        ["nl"] = PlatformLanguage.Dutch,
        ["en"] = PlatformLanguage.English,
        ["en-GB"] = PlatformLanguage.EnglishUK,
        ["fi"] = PlatformLanguage.Finnish,
        ["fr"] = PlatformLanguage.French,
        ["de"] = PlatformLanguage.German,
        ["it"] = PlatformLanguage.Italian,
        ["ja"] = PlatformLanguage.Japanese,
        ["ko"] = PlatformLanguage.Korean,
        ["no"] = PlatformLanguage.Norwegian,
        ["pl"] = PlatformLanguage.Polish,
        ["pt-BR"] = PlatformLanguage.PortugueseBrazil,
        ["ru"] = PlatformLanguage.Russian,
        ["es-MX"] = PlatformLanguage.SpanishLatinAmerica,
        ["es"] = PlatformLanguage.SpanishSpain,
        ["sv"] = PlatformLanguage.Swedish,
        ["tr"] = PlatformLanguage.Turkish,
    };

    /// <summary>
    /// Parses an ISO language code, optionally with a script or region ("de", "en-GB", "zh-Hant"),
    /// ignoring case. A whole code that is known decides first, else its language part does.
    /// </summary>
    /// <returns>The language, or <see langword="null"/> when the code is unknown.</returns>
    public static PlatformLanguage? TryParseFromISOCode(string code)
    {
        code = code.Replace('_', '-');
        if (ISOCodeToLanguage.TryGetValue(code, out var language) || ISOCodeToLanguage.TryGetValue(code.Split('-')[0], out language))
        {
            return language;
        }
        return null;
    }
}
