using System;
using System.Collections.Generic;
using Calviren.Platform;
using UnityEngine;

namespace Calviren.Platform.EOS;

/// <summary>
/// A collection of utility functions to aid developers when interacting with Epic Online Services.
/// </summary>
public static class EpicUtility
{
    /// <summary>
    /// A collection of <see cref="PlatformLanguage"/>s that can be outputted from
    /// <see cref="PlatformLanguageUtility.TryParseFromISOCode"/> and which the
    /// <see cref="PlatformEpic"/> supports.
    /// </summary>
    public static IEnumerable<PlatformLanguage> SupportedLanguages => LanguageToEpicLocale.Keys;
    
    /// <summary>
    /// Gets an IETF language code that the <see cref="PlatformEpic"/> uses for the given
    /// <see cref="PlatformLanguage"/>. <br/>
    /// Only languages returned by <see cref="PlatformLanguageUtility.TryParseFromISOCode"/> that the 
    /// <see cref="PlatformEpic"/> supports will output a result also (are part of
    /// <see cref="SupportedLanguages"/>).
    /// </summary>
    /// <seealso cref="SupportedLanguages"/>
    public static string? PlatformLanguageToEpicLocale(PlatformLanguage language) =>
        LanguageToEpicLocale.TryGetValue(language, out string epicLanguageId) ? epicLanguageId : null;

    /// <summary>
    /// Converts an epic language code to its corresponding <see cref="PlatformLanguage"/>.
    /// Unknown codes fall back to <see cref="PlatformLanguage.English"/>.
    /// </summary>
    /// <exception cref="ArgumentException">
    /// <paramref name="locale"/> is <see langword="null"/> or empty.
    /// </exception>
    /// <seealso cref="PlatformLanguage"/>
    public static PlatformLanguage EpicLocaleToPlatformLanguage(string locale)
    {
        // Null or empty input is rejected outright rather than falling back to English, so only a
        // non-empty but unrecognised code takes the English fallback below.
        if (string.IsNullOrEmpty(locale))
            throw new ArgumentException(nameof(locale));
        // Parsing goes through the shared ISO parser, not a reverse lookup of the table below, so
        // a code such as "en-GB" maps back only if that parser recognises it.
        PlatformLanguage? parsed = PlatformLanguageUtility.TryParseFromISOCode(locale);
        // An unknown locale is logged and mapped to English instead of throwing, so a login never
        // fails just because the service reports an unsupported locale.
        if (!parsed.HasValue)
        {
            Debug.LogWarning($"[EPIC] Unknown locale \"{locale}\", defaulting to English.");
            return PlatformLanguage.English;
        }
        return parsed.Value;
    }

    /// <summary>
    /// Maps all supported <see cref="PlatformLanguage"/>s to their corresponding epic language code.
    /// </summary>
    private static readonly Dictionary<PlatformLanguage, string> LanguageToEpicLocale = new Dictionary<PlatformLanguage, string>
    {
        [PlatformLanguage.Arabic] = "ar",
        [PlatformLanguage.ChineseSimplified] = "zh-Hans",
        [PlatformLanguage.ChineseTraditional] = "zh-Hant",
        [PlatformLanguage.Danish] = "da",
        [PlatformLanguage.Dutch] = "nl",
        [PlatformLanguage.English] = "en-US",
        [PlatformLanguage.EnglishUK] = "en-GB",
        [PlatformLanguage.Finnish] = "fi",
        [PlatformLanguage.French] = "fr",
        [PlatformLanguage.German] = "de",
        [PlatformLanguage.Italian] = "it",
        [PlatformLanguage.Japanese] = "ja",
        [PlatformLanguage.Korean] = "ko",
        [PlatformLanguage.Norwegian] = "no",
        [PlatformLanguage.Polish] = "pl",
        [PlatformLanguage.PortugueseBrazil] = "pt-BR",
        [PlatformLanguage.Russian] = "ru",
        [PlatformLanguage.SpanishLatinAmerica] = "es-MX",
        [PlatformLanguage.SpanishSpain] = "es-ES",
        [PlatformLanguage.Swedish] = "sv",
        [PlatformLanguage.Turkish] = "tr",
    };
}
