/*
 * Runs a game's sign-in and service flow against one platform object. It starts the SDK with
 * GameSettings, signs two players in, shows a refused login, sets presence and a custom invite,
 * opens and closes the friends overlay, reads achievements and stats, maps locales, and then signs
 * both players out and shuts the SDK down. Each login gives back a pair: the first item is a
 * ProductUserId and the second is a profile whose UserId is an EpicAccountId. Invites and
 * achievements take the first; presence and the overlay take the second. ShutdownSDK comes last,
 * after both logouts.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Calviren.Platform;
using Calviren.Platform.EOS;
using Epic.OnlineServices;
using Epic.OnlineServices.Achievements;
using Epic.OnlineServices.Auth;
using Epic.OnlineServices.Platform;
using Epic.OnlineServices.UI;

namespace Calviren.Platform.EOS.Example;

/// <summary>
/// The game's settings for Epic Online Services.
/// </summary>
internal sealed class GameSettings : IEpicPlatformSettings
{
    public string ProductName => "Example Game";
    public string ProductId => "example-product";
    public string SandboxId => "example-sandbox";
    public string DeploymentId => "example-deployment";
    public string ClientId => "example-client";
    public string ClientSecret => "example-secret";
    public PlatformLogLevel LogLevel => PlatformLogLevel.Info;
}

/// <summary>
/// Does a game's part: starts the SDK, signs two players in and uses the platform's services.
/// </summary>
internal static class Program
{
    private static async Task Main()
    {
        // None means that no call in this flow can be cancelled.
        var cancellationToken = CancellationToken.None;
        var platform = EpicPlatformInterface.InitializeSDK(new GameSettings());

        var (aliceUser, alice) = await EpicPlatformInterface.LoginWithCredentials(platform,
            new Credentials { Id = "alice@example.com", Token = "alice-password", Type = LoginCredentialType.Password }, cancellationToken);
        // Carries only a token and an external type, with no Id, so the token alone names this
        // player.
        var (switchUser, switchPlayer) = await EpicPlatformInterface.LoginWithCredentials(platform,
            new Credentials { Token = "nintendo-nsa-id-token", Type = LoginCredentialType.ExternalAuth, ExternalType = ExternalCredentialType.NintendoNsaIdToken },
            cancellationToken);
        // Pairs each ProductUserId with its profile so each player prints both IDs; an ID token
        // that is null or empty prints as missing.
        foreach (var (user, profile) in new[] { (aliceUser, alice), (switchUser, switchPlayer) })
        {
            var idToken = EpicPlatformInterface.CopyUserIdToken(platform, profile.UserId);
            Console.WriteLine($"Signed in {profile.DisplayName}: ProductUserId {user}, ID token {(string.IsNullOrEmpty(idToken) ? "missing" : "received")}");
        }

        try
        {
            // In the stub, an empty Token makes Login answer InvalidAuth; only EpicNativeException
            // is caught here, so any other exception type still ends Main.
            await EpicPlatformInterface.LoginWithCredentials(platform,
                new Credentials { Id = "bob@example.com", Token = "", Type = LoginCredentialType.Password }, cancellationToken);
        }
        catch (EpicNativeException exception)
        {
            Console.WriteLine($"Login with an empty password failed: {exception.Message}");
        }

        await EpicPlatformInterface.SetPresence(platform, alice.UserId, "In the main menu", cancellationToken);
        // The indexer throws KeyNotFoundException if SetPresence stored nothing for Alice's
        // account.
        Console.WriteLine($"Presence: {platform.PresenceTexts[alice.UserId]}");
        EpicPlatformInterface.SetCustomInvite(platform, aliceUser, "lobby:42");
        // Not awaited yet: the task is kept so that the overlay's visibility can be printed and
        // the overlay closed before the task is awaited.
        var invite = EpicPlatformInterface.InviteFriendsWithOverlay(platform, alice.UserId, aliceUser, "lobby:42", cancellationToken);
        Console.WriteLine($"Friends overlay open: {EpicPlatformInterface.IsFriendsOverlayVisible(platform, alice.UserId)}");
        await Task.Delay(100);
        var hideOptions = new HideFriendsOptions { LocalUserId = alice.UserId };
        // Closes the overlay directly through the UI interface; the callback ignores the result.
        platform.GetUIInterface().HideFriends(ref hideOptions, null, (ref HideFriendsCallbackInfo _) => { });
        await invite;
        Console.WriteLine($"Friends invited with payload {platform.CustomInvitePayloads[aliceUser]}; overlay closed");

        var achievements = platform.GetAchievementsInterface();
        // Definitions must be in the platform's list before QueryAchievementDefinitions, because
        // the stub copies that list into its cache when the query runs.
        platform.AchievementDefinitions.Add(new DefinitionV2 { AchievementId = "first-win", UnlockedDisplayName = "First Win" });
        platform.AchievementDefinitions.Add(new DefinitionV2 { AchievementId = "collector", UnlockedDisplayName = "Collector" });
        var unlockOptions = new UnlockAchievementsOptions { UserId = aliceUser, AchievementIds = ["first-win"] };
        // Unlocked before the player query so that the query can see first-win; the empty callback
        // drops the result.
        achievements.UnlockAchievements(ref unlockOptions, null, (ref OnUnlockAchievementsCompleteCallbackInfo _) => { });
        await EpicPlatformInterface.QueryAchievementDefinitions(achievements, aliceUser, cancellationToken);
        foreach (var definition in EpicPlatformInterface.GetAchievementDefinitions(achievements, aliceUser))
        {
            Console.WriteLine($"Achievement {definition.AchievementId}: {definition.UnlockedDisplayName}");
        }
        await EpicPlatformInterface.QueryPlayerAchievements(achievements, aliceUser, cancellationToken);
        // In the stub, progress is 1 for unlocked IDs and 0 otherwise, so a successful query
        // prints first-win 1 and collector 0.
        foreach (var achievement in EpicPlatformInterface.GetPlayerAchievements(achievements, aliceUser))
        {
            Console.WriteLine($"Player achievement {achievement.AchievementId}: progress {achievement.Progress}");
        }
        await EpicPlatformInterface.QueryStats(platform.GetStatsInterface(), aliceUser, cancellationToken);
        Console.WriteLine("Stats refreshed");

        foreach (var locale in new[] { "de", "pt-BR", "fr-CA", "en-GB" })
        {
            var language = EpicUtility.EpicLocaleToPlatformLanguage(locale);
            Console.WriteLine($"Epic locale {locale} -> {language} -> {EpicUtility.PlatformLanguageToEpicLocale(language)}");
        }
        Console.WriteLine(new EpicNativeUserID(alice.UserId));
        Console.WriteLine(EpicNativeAchievementID.Cache.Get("first-win").ToString());

        // Each logout takes the EpicAccountId from the profile, not the ProductUserId.
        await EpicPlatformInterface.Logout(platform, alice.UserId, cancellationToken);
        await EpicPlatformInterface.Logout(platform, switchPlayer.UserId, cancellationToken);
        Console.WriteLine("Both players signed out");
        EpicPlatformInterface.ShutdownSDK(platform);
    }
}
