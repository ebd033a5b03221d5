// Stand-in for the Epic Online Services C# SDK and its online services: a plain in-memory replacement, one PlatformInterface holding the state.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Epic.OnlineServices.Achievements;
using Epic.OnlineServices.Auth;
using Epic.OnlineServices.Connect;
using Epic.OnlineServices.CustomInvites;
using Epic.OnlineServices.Logging;
using Epic.OnlineServices.Presence;
using Epic.OnlineServices.Stats;
using Epic.OnlineServices.UI;
using Epic.OnlineServices.UserInfo;

namespace Epic.OnlineServices
{
    public delegate void OnCallback<T>(ref T data);

    public enum Result { Success, InvalidParameters, InvalidAuth, InvalidUser, NotFound, NoChange, OperationWillRetry }

    public enum ExternalCredentialType { EpicIdToken, NintendoNsaIdToken }

    public static class Common
    {
        public static bool IsOperationComplete(Result result) => result != Result.OperationWillRetry;

        /// <summary>
        /// Runs the callback synchronously, before the calling method returns. The real SDK queues
        /// completion callbacks and delivers them from PlatformInterface.Tick, which this stub does
        /// not have.
        /// </summary>
        internal static void Complete<T>(OnCallback<T> callback, T info)
        {
            try
            {
                callback(ref info);
            }
            catch (Exception exception)
            {
                LoggingInterface.Log(LogLevel.Error, $"Exception in a callback: {exception.Message}");
            }
        }
    }

    public sealed record EpicAccountId(string Id)
    {
        public bool IsValid() => !string.IsNullOrEmpty(Id);
        public override string ToString() => Id;
    }

    public sealed record ProductUserId(string Id)
    {
        public override string ToString() => Id;
    }

    public sealed record ContinuanceToken(string Key, string Name, ExternalCredentialType Type);
}

namespace Epic.OnlineServices.Platform
{
    public struct InitializeOptions { public string ProductName; public string ProductVersion; }
    public struct ClientCredentials { public string ClientId; public string ClientSecret; }
    public struct Options { public string ProductId; public string SandboxId; public string DeploymentId; public ClientCredentials ClientCredentials; }

    public sealed class PlatformInterface
    {
        private static string initializedProduct;

        internal readonly Dictionary<string, EpicAccountId> Accounts = new();
        internal readonly Dictionary<EpicAccountId, string> AccountNames = new();
        internal readonly HashSet<EpicAccountId> SignedIn = new();
        internal readonly Dictionary<string, ProductUserId> ProductUsers = new();
        internal readonly HashSet<ProductUserId> ConnectSignedIn = new();
        internal readonly Dictionary<EpicAccountId, UserInfoData> UserInfoCache = new();
        internal readonly ConcurrentDictionary<EpicAccountId, bool> FriendsOverlays = new();
        internal readonly Dictionary<ProductUserId, HashSet<string>> Unlocked = new();
        internal readonly Dictionary<ProductUserId, PlayerAchievement[]> PlayerAchievementCache = new();
        internal DefinitionV2[] DefinitionCache = [];
        internal string RefreshToken;

        public List<DefinitionV2> AchievementDefinitions { get; } = new();
        public Dictionary<ProductUserId, string> CustomInvitePayloads { get; } = new();
        public Dictionary<EpicAccountId, string> PresenceTexts { get; } = new();

        /// <summary>
        /// Can succeed again, even after Shutdown. The real SDK accepts one Initialize per process
        /// and cannot be started again once it has been shut down.
        /// </summary>
        public static Result Initialize(ref InitializeOptions options)
        {
            if (string.IsNullOrEmpty(options.ProductName) || string.IsNullOrEmpty(options.ProductVersion)) return Result.InvalidParameters;
            initializedProduct = options.ProductName;
            return Result.Success;
        }

        public static PlatformInterface Create(ref Options options)
        {
            if (initializedProduct == null || string.IsNullOrEmpty(options.ProductId) || string.IsNullOrEmpty(options.SandboxId)
                || string.IsNullOrEmpty(options.DeploymentId)) return null;
            LoggingInterface.Log(LogLevel.Info, $"Platform created for {initializedProduct} ({options.ProductId})");
            return new PlatformInterface();
        }

        public static void Shutdown() => initializedProduct = null;

        /// <summary>
        /// Only clears both sign-in sets, so the object and the rest of its state stay usable. In
        /// the real SDK, Release frees the platform handle, and the handle must not be used
        /// afterwards.
        /// </summary>
        public void Release()
        {
            SignedIn.Clear();
            ConnectSignedIn.Clear();
        }

        public AuthInterface GetAuthInterface() => new(this);
        public ConnectInterface GetConnectInterface() => new(this);
        public UserInfoInterface GetUserInfoInterface() => new(this);
        public CustomInvitesInterface GetCustomInvitesInterface() => new(this);
        public UIInterface GetUIInterface() => new(this);
        public PresenceInterface GetPresenceInterface() => new(this);
        public AchievementsInterface GetAchievementsInterface() => new(this);
        public StatsInterface GetStatsInterface() => new(this);
    }
}

namespace Epic.OnlineServices.Logging
{
    public enum LogCategory { AllCategories }
    public enum LogLevel { Off, Fatal, Error, Warning, Info, Verbose, VeryVerbose }
    public struct LogMessage { public string Category; public string Message; public LogLevel Level; }

    public static class LoggingInterface
    {
        private static LogLevel logLevel = LogLevel.Off;
        private static OnCallback<LogMessage> logCallback;

        public static void SetLogLevel(LogCategory category, LogLevel level) => logLevel = level;

        public static void SetCallback(OnCallback<LogMessage> callback) => logCallback = callback;

        internal static void Log(LogLevel level, string message)
        {
            if (level > logLevel || logLevel == LogLevel.Off) return;
            var logMessage = new LogMessage { Category = "LogEOS", Message = message, Level = level };
            logCallback?.Invoke(ref logMessage);
        }
    }
}

namespace Epic.OnlineServices.Auth
{
    public enum LoginCredentialType { Password, ExternalAuth }
    public enum LinkAccountFlags { NoFlags, NintendoNsaId }
    public struct Credentials { public string Id; public string Token; public LoginCredentialType Type; public ExternalCredentialType ExternalType; }
    public struct LoginOptions { public Credentials Credentials; }
    public struct LoginCallbackInfo { public Result ResultCode; public EpicAccountId LocalUserId; public ContinuanceToken ContinuanceToken; }
    public struct LinkAccountOptions { public ContinuanceToken ContinuanceToken; public LinkAccountFlags LinkAccountFlags; }
    public struct LinkAccountCallbackInfo { public Result ResultCode; public EpicAccountId LocalUserId; }
    public struct LogoutOptions { public EpicAccountId LocalUserId; }
    public struct LogoutCallbackInfo { public Result ResultCode; }
    public struct DeletePersistentAuthOptions { public string RefreshToken; }
    public struct DeletePersistentAuthCallbackInfo { public Result ResultCode; }
    public struct CopyIdTokenOptions { public EpicAccountId AccountId; }
    public struct IdToken { public string JsonWebToken; }

    public sealed class AuthInterface(Platform.PlatformInterface platform)
    {
        /// <summary>
        /// A password login with any non-empty token succeeds and makes an account on first use.
        /// The real service checks the credentials against an existing account and refuses unknown
        /// ones.
        /// </summary>
        public void Login(ref LoginOptions options, object clientData, OnCallback<LoginCallbackInfo> completionDelegate)
        {
            var credentials = options.Credentials;
            var name = string.IsNullOrEmpty(credentials.Id) ? credentials.Token : credentials.Id;
            var key = $"{credentials.Type}/{credentials.ExternalType}/{name}";
            var info = new LoginCallbackInfo { ResultCode = Result.Success };
            if (string.IsNullOrEmpty(credentials.Token))
            {
                info.ResultCode = Result.InvalidAuth;
                LoggingInterface.Log(LogLevel.Warning, $"Login of {credentials.Id} refused: no token");
            }
            else if (platform.Accounts.TryGetValue(key, out var account) || credentials.Type != LoginCredentialType.ExternalAuth)
            {
                info.LocalUserId = SignIn(account ?? CreateAccount(key, name));
            }
            else
            {
                info.ResultCode = Result.InvalidUser;
                info.ContinuanceToken = new ContinuanceToken(key, name, credentials.ExternalType);
            }
            Common.Complete(completionDelegate, info);
        }

        public void LinkAccount(ref LinkAccountOptions options, object clientData, OnCallback<LinkAccountCallbackInfo> completionDelegate)
        {
            var token = options.ContinuanceToken;
            var fitting = token?.Type == ExternalCredentialType.NintendoNsaIdToken ? LinkAccountFlags.NintendoNsaId : LinkAccountFlags.NoFlags;
            var info = new LinkAccountCallbackInfo { ResultCode = Result.InvalidParameters };
            if (token != null && options.LinkAccountFlags == fitting)
            {
                info.ResultCode = Result.Success;
                info.LocalUserId = SignIn(CreateAccount(token.Key, token.Name));
            }
            Common.Complete(completionDelegate, info);
        }

        public void Logout(ref LogoutOptions options, object clientData, OnCallback<LogoutCallbackInfo> completionDelegate)
        {
            var info = new LogoutCallbackInfo { ResultCode = platform.SignedIn.Remove(options.LocalUserId) ? Result.Success : Result.InvalidUser };
            Common.Complete(completionDelegate, info);
        }

        public void DeletePersistentAuth(ref DeletePersistentAuthOptions options, object clientData, OnCallback<DeletePersistentAuthCallbackInfo> completionDelegate)
        {
            var info = new DeletePersistentAuthCallbackInfo { ResultCode = platform.RefreshToken == null ? Result.NotFound : Result.Success };
            platform.RefreshToken = null;
            Common.Complete(completionDelegate, info);
        }

        /// <summary>
        /// The token text is built from the account ID and is not a signed JSON Web Token like the
        /// one the real service returns.
        /// </summary>
        public Result CopyIdToken(ref CopyIdTokenOptions options, out IdToken? idToken)
        {
            idToken = platform.SignedIn.Contains(options.AccountId)
                ? new IdToken { JsonWebToken = $"idtoken.{options.AccountId}" }
                : null;
            return idToken.HasValue ? Result.Success : Result.NotFound;
        }

        private EpicAccountId CreateAccount(string key, string name)
        {
            var account = new EpicAccountId(Guid.NewGuid().ToString("N"));
            platform.Accounts[key] = account;
            platform.AccountNames[account] = name;
            return account;
        }

        private EpicAccountId SignIn(EpicAccountId account)
        {
            platform.SignedIn.Add(account);
            platform.RefreshToken = Guid.NewGuid().ToString("N");
            return account;
        }
    }
}

namespace Epic.OnlineServices.Connect
{
    public struct Credentials { public string Token; public ExternalCredentialType Type; }
    public struct LoginOptions { public Credentials Credentials; }
    public struct LoginCallbackInfo { public Result ResultCode; public ProductUserId LocalUserId; public ContinuanceToken ContinuanceToken; }
    public struct CreateUserOptions { public ContinuanceToken ContinuanceToken; }
    public struct CreateUserCallbackInfo { public Result ResultCode; public ProductUserId LocalUserId; }

    public sealed class ConnectInterface(Platform.PlatformInterface platform)
    {
        public void Login(ref LoginOptions options, object clientData, OnCallback<LoginCallbackInfo> completionDelegate)
        {
            var token = options.Credentials.Token;
            var info = new LoginCallbackInfo { ResultCode = Result.InvalidAuth };
            if (platform.ProductUsers.TryGetValue(token ?? "", out var user))
            {
                info.ResultCode = Result.Success;
                info.LocalUserId = user;
                platform.ConnectSignedIn.Add(user);
            }
            else if (!string.IsNullOrEmpty(token))
            {
                info.ResultCode = Result.InvalidUser;
                info.ContinuanceToken = new ContinuanceToken(token, token, options.Credentials.Type);
            }
            Common.Complete(completionDelegate, info);
        }

        public void CreateUser(ref CreateUserOptions options, object clientData, OnCallback<CreateUserCallbackInfo> completionDelegate)
        {
            var info = new CreateUserCallbackInfo { ResultCode = Result.InvalidParameters };
            if (options.ContinuanceToken != null)
            {
                var user = new ProductUserId(Guid.NewGuid().ToString("N"));
                platform.ProductUsers[options.ContinuanceToken.Key] = user;
                platform.ConnectSignedIn.Add(user);
                info.ResultCode = Result.Success;
                info.LocalUserId = user;
            }
            Common.Complete(completionDelegate, info);
        }
    }
}

namespace Epic.OnlineServices.UserInfo
{
    public struct QueryUserInfoOptions { public EpicAccountId LocalUserId; public EpicAccountId TargetUserId; }
    public struct QueryUserInfoCallbackInfo { public Result ResultCode; }
    public struct CopyUserInfoOptions { public EpicAccountId LocalUserId; public EpicAccountId TargetUserId; }
    public struct UserInfoData { public EpicAccountId UserId; public string DisplayName; }

    public sealed class UserInfoInterface(Platform.PlatformInterface platform)
    {
        public void QueryUserInfo(ref QueryUserInfoOptions options, object clientData, OnCallback<QueryUserInfoCallbackInfo> completionDelegate)
        {
            var known = platform.AccountNames.TryGetValue(options.TargetUserId, out var name);
            var info = new QueryUserInfoCallbackInfo
            {
                ResultCode = !platform.SignedIn.Contains(options.LocalUserId) ? Result.InvalidUser : known ? Result.Success : Result.NotFound
            };
            if (info.ResultCode == Result.Success)
            {
                platform.UserInfoCache[options.TargetUserId] = new UserInfoData { UserId = options.TargetUserId, DisplayName = name };
            }
            Common.Complete(completionDelegate, info);
        }

        public Result CopyUserInfo(ref CopyUserInfoOptions options, out UserInfoData? userInfo)
        {
            userInfo = platform.UserInfoCache.TryGetValue(options.TargetUserId, out var data) ? data : null;
            return userInfo.HasValue ? Result.Success : Result.NotFound;
        }
    }
}

namespace Epic.OnlineServices.CustomInvites
{
    public struct SetCustomInviteOptions { public ProductUserId LocalUserId; public string Payload; }

    public sealed class CustomInvitesInterface(Platform.PlatformInterface platform)
    {
        public Result SetCustomInvite(ref SetCustomInviteOptions options)
        {
            if (!platform.ConnectSignedIn.Contains(options.LocalUserId)) return Result.InvalidUser;
            platform.CustomInvitePayloads[options.LocalUserId] = options.Payload;
            return Result.Success;
        }
    }
}

namespace Epic.OnlineServices.UI
{
    public struct ShowFriendsOptions { public EpicAccountId LocalUserId; }
    public struct ShowFriendsCallbackInfo { public Result ResultCode; }
    public struct HideFriendsOptions { public EpicAccountId LocalUserId; }
    public struct HideFriendsCallbackInfo { public Result ResultCode; }
    public struct GetFriendsVisibleOptions { public EpicAccountId LocalUserId; }

    public sealed class UIInterface(Platform.PlatformInterface platform)
    {
        public void ShowFriends(ref ShowFriendsOptions options, object clientData, OnCallback<ShowFriendsCallbackInfo> completionDelegate)
        {
            var info = new ShowFriendsCallbackInfo { ResultCode = Result.InvalidUser };
            if (platform.SignedIn.Contains(options.LocalUserId))
            {
                info.ResultCode = platform.FriendsOverlays.TryAdd(options.LocalUserId, true) ? Result.Success : Result.NoChange;
            }
            Common.Complete(completionDelegate, info);
        }

        public void HideFriends(ref HideFriendsOptions options, object clientData, OnCallback<HideFriendsCallbackInfo> completionDelegate)
        {
            var info = new HideFriendsCallbackInfo { ResultCode = platform.FriendsOverlays.TryRemove(options.LocalUserId, out _) ? Result.Success : Result.NoChange };
            Common.Complete(completionDelegate, info);
        }

        public bool GetFriendsVisible(ref GetFriendsVisibleOptions options) => platform.FriendsOverlays.ContainsKey(options.LocalUserId);
    }
}

namespace Epic.OnlineServices.Presence
{
    public struct CreatePresenceModificationOptions { public EpicAccountId LocalUserId; }
    public struct PresenceModificationSetRawRichTextOptions { public string RichText; }
    public struct SetPresenceOptions { public EpicAccountId LocalUserId; public PresenceModification PresenceModificationHandle; }
    public struct SetPresenceCallbackInfo { public Result ResultCode; }

    public sealed class PresenceModification
    {
        internal string RichText;

        public Result SetRawRichText(ref PresenceModificationSetRawRichTextOptions options)
        {
            RichText = options.RichText;
            return Result.Success;
        }

        public void Release() => RichText = null;
    }

    public sealed class PresenceInterface(Platform.PlatformInterface platform)
    {
        public Result CreatePresenceModification(ref CreatePresenceModificationOptions options, out PresenceModification handle)
        {
            handle = new PresenceModification();
            return Result.Success;
        }

        public void SetPresence(ref SetPresenceOptions options, object clientData, OnCallback<SetPresenceCallbackInfo> completionDelegate)
        {
            var info = new SetPresenceCallbackInfo { ResultCode = Result.InvalidUser };
            if (platform.SignedIn.Contains(options.LocalUserId))
            {
                platform.PresenceTexts[options.LocalUserId] = options.PresenceModificationHandle.RichText;
                info.ResultCode = Result.Success;
            }
            Common.Complete(completionDelegate, info);
        }
    }
}

namespace Epic.OnlineServices.Achievements
{
    public struct DefinitionV2 { public string AchievementId; public string UnlockedDisplayName; }
    public struct PlayerAchievement { public string AchievementId; public double Progress; }
    public struct QueryDefinitionsOptions { public ProductUserId LocalUserId; }
    public struct OnQueryDefinitionsCompleteCallbackInfo { public Result ResultCode; }
    public struct QueryPlayerAchievementsOptions { public ProductUserId LocalUserId; public ProductUserId TargetUserId; }
    public struct OnQueryPlayerAchievementsCompleteCallbackInfo { public Result ResultCode; }
    public struct UnlockAchievementsOptions { public ProductUserId UserId; public string[] AchievementIds; }
    public struct OnUnlockAchievementsCompleteCallbackInfo { public Result ResultCode; }
    public struct GetAchievementDefinitionCountOptions { }
    public struct CopyAchievementDefinitionV2ByIndexOptions { public uint AchievementIndex; }
    public struct GetPlayerAchievementCountOptions { public ProductUserId UserId; }
    public struct CopyPlayerAchievementByIndexOptions { public ProductUserId LocalUserId; public ProductUserId TargetUserId; public uint AchievementIndex; }

    public sealed class AchievementsInterface(Platform.PlatformInterface platform)
    {
        public void QueryDefinitions(ref QueryDefinitionsOptions options, object clientData, OnCallback<OnQueryDefinitionsCompleteCallbackInfo> completionDelegate)
        {
            var info = new OnQueryDefinitionsCompleteCallbackInfo { ResultCode = Result.InvalidUser };
            if (platform.ConnectSignedIn.Contains(options.LocalUserId))
            {
                platform.DefinitionCache = platform.AchievementDefinitions.ToArray();
                info.ResultCode = Result.Success;
            }
            Common.Complete(completionDelegate, info);
        }

        public void UnlockAchievements(ref UnlockAchievementsOptions options, object clientData, OnCallback<OnUnlockAchievementsCompleteCallbackInfo> completionDelegate)
        {
            if (!platform.Unlocked.TryGetValue(options.UserId, out var unlocked)) platform.Unlocked[options.UserId] = unlocked = new();
            unlocked.UnionWith(options.AchievementIds);
            var info = new OnUnlockAchievementsCompleteCallbackInfo { ResultCode = Result.Success };
            Common.Complete(completionDelegate, info);
        }

        public void QueryPlayerAchievements(ref QueryPlayerAchievementsOptions options, object clientData, OnCallback<OnQueryPlayerAchievementsCompleteCallbackInfo> completionDelegate)
        {
            var info = new OnQueryPlayerAchievementsCompleteCallbackInfo { ResultCode = Result.InvalidUser };
            if (platform.ConnectSignedIn.Contains(options.LocalUserId))
            {
                var unlocked = platform.Unlocked.GetValueOrDefault(options.TargetUserId) ?? [];
                platform.PlayerAchievementCache[options.TargetUserId] = platform.AchievementDefinitions
                    .Select(d => new PlayerAchievement { AchievementId = d.AchievementId, Progress = unlocked.Contains(d.AchievementId) ? 1 : 0 })
                    .ToArray();
                info.ResultCode = Result.Success;
            }
            Common.Complete(completionDelegate, info);
        }

        public uint GetAchievementDefinitionCount(ref GetAchievementDefinitionCountOptions options) => (uint)platform.DefinitionCache.Length;

        public Result CopyAchievementDefinitionV2ByIndex(ref CopyAchievementDefinitionV2ByIndexOptions options, out DefinitionV2? definition)
        {
            definition = options.AchievementIndex < platform.DefinitionCache.Length ? platform.DefinitionCache[options.AchievementIndex] : null;
            return definition.HasValue ? Result.Success : Result.NotFound;
        }

        public uint GetPlayerAchievementCount(ref GetPlayerAchievementCountOptions options) =>
            (uint)(platform.PlayerAchievementCache.GetValueOrDefault(options.UserId)?.Length ?? 0);

        public Result CopyPlayerAchievementByIndex(ref CopyPlayerAchievementByIndexOptions options, out PlayerAchievement? achievement)
        {
            var cache = platform.PlayerAchievementCache.GetValueOrDefault(options.TargetUserId) ?? [];
            achievement = options.AchievementIndex < cache.Length ? cache[options.AchievementIndex] : null;
            return achievement.HasValue ? Result.Success : Result.NotFound;
        }
    }
}

namespace Epic.OnlineServices.Stats
{
    public struct QueryStatsOptions { public ProductUserId LocalUserId; public ProductUserId TargetUserId; }
    public struct OnQueryStatsCompleteCallbackInfo { public Result ResultCode; }

    public sealed class StatsInterface(Platform.PlatformInterface platform)
    {
        /// <summary>
        /// Only reports whether the user is signed in through Connect. Unlike the real SDK, it
        /// fetches and caches no stat values.
        /// </summary>
        public void QueryStats(ref QueryStatsOptions options, object clientData, OnCallback<OnQueryStatsCompleteCallbackInfo> completionDelegate)
        {
            var info = new OnQueryStatsCompleteCallbackInfo { ResultCode = platform.ConnectSignedIn.Contains(options.LocalUserId) ? Result.Success : Result.InvalidUser };
            Common.Complete(completionDelegate, info);
        }
    }
}
