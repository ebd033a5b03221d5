/*
 * Runs EpicPlatformInterface against a platform that is created from fixed TestSettings for each
 * test and shut down in Dispose, covering startup and logging, password, external and Connect
 * logins, logout, invites, presence, achievements and stats. The UniTask results are turned into
 * Task by the Await helpers, so that xUnit's ThrowsAsync and Task.WhenAll can consume them.
 * Disabling parallel runs for the whole assembly keeps the tests that swap the process-wide
 * Console.Out from capturing one another's output.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Calviren.Platform;
using Calviren.Platform.EOS;
using Epic.OnlineServices;
using Epic.OnlineServices.Achievements;
using Epic.OnlineServices.Auth;
using Epic.OnlineServices.Platform;
using Epic.OnlineServices.UI;
using Xunit;
using Connect = Epic.OnlineServices.Connect;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calviren.Platform.EOS.Tests;

/// <summary>
/// Only product name, product id and log level can be overridden, through the record's optional
/// parameters; the sandbox, deployment and client values are fixed.
/// </summary>
internal sealed record TestSettings(string ProductName = "Game", string ProductId = "product",
    PlatformLogLevel LogLevel = PlatformLogLevel.Info) : IEpicPlatformSettings
{
    public string SandboxId => "sandbox";
    public string DeploymentId => "deployment";
    public string ClientId => "client";
    public string ClientSecret => "secret";
}

public class PlatformTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every test starts from a fresh
    /// platform with nobody signed in.
    /// </summary>
    private readonly PlatformInterface platform = EpicPlatformInterface.InitializeSDK(new TestSettings());

    public void Dispose() => EpicPlatformInterface.ShutdownSDK(platform);

    /// <summary>
    /// The defaults describe a password login, where id is the user name and token the password;
    /// the external tests pass ExternalAuth with a Nintendo token type instead.
    /// </summary>
    private Task<(ProductUserId productUserId, Epic.OnlineServices.UserInfo.UserInfoData userInfoData)> Login(
        string token, string id = null, LoginCredentialType type = LoginCredentialType.Password,
        ExternalCredentialType externalType = ExternalCredentialType.EpicIdToken) =>
        Await(EpicPlatformInterface.LoginWithCredentials(platform,
            new Credentials { Id = id, Token = token, Type = type, ExternalType = externalType }, CancellationToken.None));

    /// <summary>
    /// Awaiting the UniTask inside an async Task method re-raises its exception on the returned
    /// Task, which is the form that Assert.ThrowsAsync expects.
    /// </summary>
    private static async Task<T> Await<T>(Cysharp.Threading.Tasks.UniTask<T> task) => await task;

    private static async Task Await(Cysharp.Threading.Tasks.UniTask task) => await task;

    /// <summary>
    /// The no-op callback ignores the result; the invite tests call this to close the overlay that
    /// a pending invite is waiting on.
    /// </summary>
    private void CloseFriendsOverlay(EpicAccountId account)
    {
        var options = new HideFriendsOptions { LocalUserId = account };
        platform.GetUIInterface().HideFriends(ref options, null, (ref HideFriendsCallbackInfo _) => { });
    }

    [Fact]
    public async Task StartingRoutesTheSdkLogToTheGameLoggerAtItsLevel()
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            var started = EpicPlatformInterface.InitializeSDK(new TestSettings(ProductName: "Logged"));
            // A login with an empty password is refused, and that refusal is what produces the
            // warning-level line checked below.
            await Assert.ThrowsAsync<EpicNativeException>(() => Login("", "alice"));
            EpicPlatformInterface.ShutdownSDK(started);
            // The creation message has to name both the product name and the product id, and it is
            // logged at the Log level because the settings default to Info.
            Assert.Contains("[Log] [EPIC] Platform created for Logged (product). Category: LogEOS", output.ToString());
            Assert.Contains("[Warning] [EPIC] Login of alice refused", output.ToString());

            // The buffer is cleared so that the next check sees only the output of the platform
            // started with logging Off.
            output.GetStringBuilder().Clear();
            EpicPlatformInterface.ShutdownSDK(EpicPlatformInterface.InitializeSDK(new TestSettings(LogLevel: PlatformLogLevel.Off)));
            // At level Off nothing is written at all, not even the creation message.
            Assert.Equal("", output.ToString());
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    [Fact]
    public void StartingFailsOnMissingSettings()
    {
        // An empty product name fails at SDK initialization, so the message mentions Initialize,
        // while an empty product id fails at platform creation with this exact message.
        var initialize = Assert.Throws<EpicNativeException>(() => EpicPlatformInterface.InitializeSDK(new TestSettings(ProductName: "")));
        Assert.Contains("Initialize", initialize.Message);
        var create = Assert.Throws<EpicNativeException>(() => EpicPlatformInterface.InitializeSDK(new TestSettings(ProductId: "")));
        Assert.Equal("Failed to create Platform Interface", create.Message);
    }

    [Fact]
    public async Task PasswordLoginMakesAProductUserOnceAndReturnsTheProfile()
    {
        // For a password login, the profile's display name is the id that was passed.
        var (productUserId, profile) = await Login("secret", "alice");

        Assert.Equal("alice", profile.DisplayName);
        Assert.Contains(profile.UserId.ToString(), EpicPlatformInterface.CopyUserIdToken(platform, profile.UserId));
        // A second login of the same user returns the same product user id, so the product user is
        // created only once and then reused.
        Assert.Equal(productUserId, (await Login("secret", "alice")).productUserId);
        await Assert.ThrowsAsync<EpicNativeException>(() => Login("", "alice"));
    }

    [Fact]
    public async Task ExternalNintendoLoginIsLinkedAndSignedIn()
    {
        // An external Nintendo login gets the token back as its display name.
        var (nintendoUser, nintendo) = await Login("nsa-token", type: LoginCredentialType.ExternalAuth,
            externalType: ExternalCredentialType.NintendoNsaIdToken);

        Assert.Equal("nsa-token", nintendo.DisplayName);
        Assert.Equal(nintendoUser, (await Login("nsa-token", type: LoginCredentialType.ExternalAuth,
            externalType: ExternalCredentialType.NintendoNsaIdToken)).productUserId);
    }

    [Fact]
    public async Task ConnectLoginAndIdTokenRefuseWhatIsNotSignedIn()
    {
        // An empty Connect token is refused, and asking for an ID token of an account that never
        // signed in throws at once instead of faulting a task.
        await Assert.ThrowsAsync<EpicNativeException>(() => Await(EpicPlatformInterface.LoginConnectAndCreateUser(platform,
            new Connect.Credentials { Token = "", Type = ExternalCredentialType.EpicIdToken }, CancellationToken.None)));
        Assert.Throws<EpicNativeException>(() => EpicPlatformInterface.CopyUserIdToken(platform, new EpicAccountId("nobody")));
    }

    [Fact]
    public async Task LogoutSignsOutAndDeletesTheStoredRefreshToken()
    {
        // Bob is signed in as well, so that logging out Alice leaves one other session open.
        var alice = (await Login("secret", "alice")).userInfoData.UserId;
        var bob = (await Login("secret", "bob")).userInfoData.UserId;

        await Await(EpicPlatformInterface.Logout(platform, alice, CancellationToken.None));
        Result? deleted = null;
        var deleteOptions = new DeletePersistentAuthOptions();
        platform.GetAuthInterface().DeletePersistentAuth(ref deleteOptions, null, (ref DeletePersistentAuthCallbackInfo data) => deleted = data.ResultCode);
        // NotFound here means that logging out already removed the stored refresh token.
        Assert.Equal(Result.NotFound, deleted);

        await Await(EpicPlatformInterface.Logout(platform, bob, CancellationToken.None));
        // Logging out Alice a second time faults, because she is no longer signed in.
        await Assert.ThrowsAsync<EpicNativeException>(() => Await(EpicPlatformInterface.Logout(platform, alice, CancellationToken.None)));
    }

    [Fact]
    public async Task SetCustomInviteStoresAndClearsThePayload()
    {
        var user = (await Login("secret", "alice")).productUserId;

        EpicPlatformInterface.SetCustomInvite(platform, user, "lobby:1");
        // Payloads are kept per product user; an empty string is stored as an empty payload, while
        // whitespace alone is rejected.
        Assert.Equal("lobby:1", platform.CustomInvitePayloads[user]);
        EpicPlatformInterface.SetCustomInvite(platform, user, "");
        Assert.Equal("", platform.CustomInvitePayloads[user]);
        Assert.Throws<ArgumentException>(() => EpicPlatformInterface.SetCustomInvite(platform, user, " "));
    }

    [Fact]
    public async Task InviteFriendsReturnsOnceTheOverlayIsClosed()
    {
        var (user, profile) = await Login("secret", "alice");
        Task Invite(string payload, CancellationToken token = default) =>
            Await(EpicPlatformInterface.InviteFriendsWithOverlay(platform, profile.UserId, user, payload, token));

        var invite = Invite("lobby:1");
        // After 50 milliseconds the invite is still pending, the overlay is open and the payload
        // is already stored.
        await Task.Delay(50);
        Assert.False(invite.IsCompleted);
        Assert.True(EpicPlatformInterface.IsFriendsOverlayVisible(platform, profile.UserId));
        Assert.Equal("lobby:1", platform.CustomInvitePayloads[user]);
        CloseFriendsOverlay(profile.UserId);
        await invite;

        // The second invite is made while the first has the overlay open, with another payload,
        // and a single close completes both.
        var alreadyOpen = Invite("lobby:1");
        var again = Invite("lobby:2");
        CloseFriendsOverlay(profile.UserId);
        await Task.WhenAll(alreadyOpen, again);

        // InviteFriendsWithOverlay rejects an empty payload, although SetCustomInvite accepts one.
        await Assert.ThrowsAsync<ArgumentException>(() => Invite(""));
        using var cancellation = new CancellationTokenSource(50);
        // The token cancels after 50 milliseconds while the overlay is still open; ThrowsAnyAsync
        // also accepts subclasses such as TaskCanceledException.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => Invite("lobby:3", cancellation.Token));
    }

    [Fact]
    public async Task SetPresenceStoresTheTextAndFaultsWhenSignedOut()
    {
        var account = (await Login("secret", "alice")).userInfoData.UserId;

        await Await(EpicPlatformInterface.SetPresence(platform, account, "In the menu", CancellationToken.None));
        // The presence text is kept per account, and setting it after logout faults.
        Assert.Equal("In the menu", platform.PresenceTexts[account]);
        await Await(EpicPlatformInterface.Logout(platform, account, CancellationToken.None));
        await Assert.ThrowsAsync<EpicNativeException>(() => Await(EpicPlatformInterface.SetPresence(platform, account, "Away", CancellationToken.None)));
    }

    [Fact]
    public async Task AchievementsAndStatsAreReadAfterTheirQueries()
    {
        var user = (await Login("secret", "alice")).productUserId;
        var nobody = new ProductUserId("nobody");
        var achievements = platform.GetAchievementsInterface();
        // Definitions are added directly to the platform, and only "second" is unlocked for the
        // user.
        platform.AchievementDefinitions.Add(new DefinitionV2 { AchievementId = "first", UnlockedDisplayName = "First" });
        platform.AchievementDefinitions.Add(new DefinitionV2 { AchievementId = "second", UnlockedDisplayName = "Second" });
        var unlockOptions = new UnlockAchievementsOptions { UserId = user, AchievementIds = ["second"] };
        achievements.UnlockAchievements(ref unlockOptions, null, (ref OnUnlockAchievementsCompleteCallbackInfo _) => { });

        // Before any query both getters return empty arrays, because they read only what a query
        // has fetched.
        Assert.Empty(EpicPlatformInterface.GetAchievementDefinitions(achievements, user));
        Assert.Empty(EpicPlatformInterface.GetPlayerAchievements(achievements, user));
        await Await(EpicPlatformInterface.QueryAchievementDefinitions(achievements, user, CancellationToken.None));
        await Await(EpicPlatformInterface.QueryPlayerAchievements(achievements, user, CancellationToken.None));

        // Definitions come back in the order they were added, and progress is 0.0 for the locked
        // achievement and 1.0 for the unlocked one.
        Assert.Equal(["first", "second"], Array.ConvertAll(EpicPlatformInterface.GetAchievementDefinitions(achievements, user), d => d.AchievementId));
        var player = EpicPlatformInterface.GetPlayerAchievements(achievements, user);
        Assert.Equal([("first", 0.0), ("second", 1.0)], Array.ConvertAll(player, a => (a.AchievementId, a.Progress)));
        // An unknown product user makes both queries fault.
        await Assert.ThrowsAsync<EpicNativeException>(() => Await(EpicPlatformInterface.QueryAchievementDefinitions(achievements, nobody, CancellationToken.None)));
        await Assert.ThrowsAsync<EpicNativeException>(() => Await(EpicPlatformInterface.QueryPlayerAchievements(achievements, nobody, CancellationToken.None)));

        // Stats queries follow the same rule: they complete for a signed-in user and fault for an
        // unknown one.
        await Await(EpicPlatformInterface.QueryStats(platform.GetStatsInterface(), user, CancellationToken.None));
        await Assert.ThrowsAsync<EpicNativeException>(() => Await(EpicPlatformInterface.QueryStats(platform.GetStatsInterface(), nobody, CancellationToken.None)));
    }
}
