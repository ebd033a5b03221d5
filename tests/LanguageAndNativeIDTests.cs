/*
 * Checks that PlatformLanguage values map to Epic locale strings and back, that other region codes
 * and an underscore, lower-case form still resolve, that an unknown locale falls back to English
 * with a warning while an empty one throws, and that native ID wrappers print their value, report
 * validity by null and come from a cache that returns one instance per value.
 */
using System;
using System.IO;
using Calviren.Platform;
using Calviren.Platform.EOS;
using Epic.OnlineServices;
using Xunit;

namespace Calviren.Platform.EOS.Tests;

public class LanguageAndNativeIDTests
{
    [Fact]
    public void EveryLanguageGoesToItsEpicLocaleAndBack()
    {
        // Pins the enum at 21 members, so adding a language breaks this test until the count here
        // is updated.
        Assert.Equal(21, Enum.GetValues<PlatformLanguage>().Length);
        foreach (var language in EpicUtility.SupportedLanguages)
        {
            // Only members of SupportedLanguages are round-tripped, so a language missing from
            // that list is not checked here.
            Assert.Equal(language, EpicUtility.EpicLocaleToPlatformLanguage(EpicUtility.PlatformLanguageToEpicLocale(language)));
        }
        Assert.Equal(PlatformLanguage.German, EpicUtility.EpicLocaleToPlatformLanguage("de-AT"));
        Assert.Equal(PlatformLanguage.EnglishUK, EpicUtility.EpicLocaleToPlatformLanguage("en_gb"));
    }

    [Fact]
    public void UnknownLocaleGivesEnglishWithAWarningAndEmptyThrows()
    {
        // The warning goes through Debug.LogWarning, which writes to Console.Out, so redirecting
        // Console.Out captures it; the finally block restores the real writer even when the
        // assertion fails.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            Assert.Equal(PlatformLanguage.English, EpicUtility.EpicLocaleToPlatformLanguage("xx-YY"));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("[Warning] [EPIC] Unknown locale \"xx-YY\"", output.ToString());
        Assert.Throws<ArgumentException>(() => EpicUtility.EpicLocaleToPlatformLanguage(""));
    }

    [Fact]
    public void NativeIDsPrintTheirValueAndAreCachedByValue()
    {
        var user = new EpicNativeUserID(new EpicAccountId("abc"));
        Assert.Equal("EpicNativeUserID { Value = abc }", user.ToString());
        Assert.Equal("abc", user.StringValue);
        Assert.True(user.Valid);
        Assert.False(new EpicNativeUserID(null).Valid);
        // A null value prints as nothing after "Value = ", leaving two spaces before the closing
        // brace.
        Assert.Equal("EpicNativeUserID { Value =  }", new EpicNativeUserID(null).ToString());
        Assert.False(new EpicNativeDLCID(null).Valid);

        var achievement = EpicNativeAchievementID.Cache.Get("first");
        Assert.Equal("EpicNativeAchievementID { Value = first }", achievement.ToString());
        // Assert.Same compares references, so this passes only if the cache returns the very same
        // object for an equal value.
        Assert.Same(achievement, EpicNativeAchievementID.Cache.Get("first"));
        Assert.NotSame(achievement, EpicNativeAchievementID.Cache.Get("second"));
        Assert.Equal("dlc", EpicNativeDLCID.Cache.Get("dlc").StringValue);
    }
}
