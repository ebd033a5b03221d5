/*
 * Wraps the Epic Online Services C# SDK in static helpers that a Unity game uses to start and stop
 * the SDK, sign a player in and out, and read or push social and progression data. InitializeSDK
 * must run first and returns the PlatformInterface that every other method takes, and ShutdownSDK
 * releases it last. Each asynchronous SDK call follows one pattern: start the call with a callback
 * that stores its result in a captured nullable local, poll that local each Update with
 * UniTask.WaitWhile under the caller's cancellation token, then check the result code with
 * EpicInternalUtility.ThrowIfNotSuccess. Sign-in chains an Auth login, optional account linking, a
 * Connect login that may create a product user, and a user-info query.
 */
using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using Epic.OnlineServices;
using Epic.OnlineServices.Achievements;
using Epic.OnlineServices.Auth;
using Connect = Epic.OnlineServices.Connect;
using Epic.OnlineServices.Logging;
using Epic.OnlineServices.Platform;
using Epic.OnlineServices.UI;
using Epic.OnlineServices.UserInfo;
using UnityEngine;

namespace Calviren.Platform.EOS
{
    /// <summary>
    /// No static fields are declared, so no state is kept between calls; each method fetches the
    /// sub-interfaces it needs from the PlatformInterface or interface passed in.
    /// </summary>
    internal static class EpicPlatformInterface
    {
        private static void LoadLibrariesForEditor()
        {
        }

        private static void UnloadLibrariesForEditor()
        {
        }

        public static PlatformInterface InitializeSDK(IEpicPlatformSettings platformSettings)
        {
            LoadLibrariesForEditor();

            // ProductVersion comes from the Unity application's version, not from the settings
            // object.
            var initializeOptions = new InitializeOptions()
            {
                ProductName = platformSettings.ProductName,
                ProductVersion = Application.version
            };
        
            // Initialize has to succeed before logging is configured or a platform is created; its
            // result is checked under the "Initialize" label before anything else runs.
            EpicInternalUtility.ThrowIfNotSuccess("Initialize", PlatformInterface.Initialize(ref initializeOptions));

            // One level from the settings is applied to every log category at once, converted to
            // the SDK's enum with ToNative.
            LoggingInterface.SetLogLevel(LogCategory.AllCategories, platformSettings.LogLevel.ToNative());
            // The SDK can call this from outside Unity's main thread, so the lambda only formats
            // the text and hands it to InternalLogMessage, which switches threads itself; Forget
            // lets the callback return without awaiting that task.
            LoggingInterface.SetCallback(
                (ref LogMessage logMessage) =>
                {
                    InternalLogMessage($"{logMessage.Message}. Category: {logMessage.Category}", logMessage.Level).Forget();
                });

            // Product, sandbox and deployment ids plus the client id and secret all come from the
            // settings object; Create uses them to bind the new platform instance.
            var options = new Options()
            {
                ProductId = platformSettings.ProductId,
                SandboxId = platformSettings.SandboxId,
                DeploymentId = platformSettings.DeploymentId,
                ClientCredentials = new ClientCredentials()
                {
                    ClientId = platformSettings.ClientId,
                    ClientSecret = platformSettings.ClientSecret
                }
            };

            PlatformInterface platformInterfaceCreated = PlatformInterface.Create(ref options);
            // Create reports failure by returning null rather than a result code, so a null is
            // turned into an EpicNativeException here.
            if (platformInterfaceCreated == null)
            {
                throw new EpicNativeException("Failed to create Platform Interface");
            }
            
            // The caller keeps this instance and passes it to every other method, then to
            // ShutdownSDK when done.
            return platformInterfaceCreated;
        }
        
        public static void ShutdownSDK(PlatformInterface platformInterface)
        {
            // The platform instance is released before the process-wide Shutdown call, and
            // UnloadLibrariesForEditor runs only after both.
            platformInterface.Release();
            PlatformInterface.Shutdown();
            UnloadLibrariesForEditor();
        }
        
        /// <summary>
        /// Returns the Connect product user id together with the signed-in account's own user info;
        /// the EpicAccountId from the Auth step feeds both the Connect login, through its ID token,
        /// and the user-info query.
        /// </summary>
        public static async UniTask<(ProductUserId productUserId, Epic.OnlineServices.UserInfo.UserInfoData userInfoData)> LoginWithCredentials(
            PlatformInterface platformInterface,
            Credentials credentials,
            CancellationToken cancellationToken)
        {
            // Stays null unless an ExternalAuth login finishes with InvalidUser and the SDK
            // supplies a token; a non-null value selects the linking branch below.
            ContinuanceToken continuanceToken = null;
            var authInterface = platformInterface.GetAuthInterface();
            LoginCallbackInfo? loginInfo = null;

            var options = new LoginOptions()
            {
                Credentials = credentials
            };
            
            // EOS delivers this callback during PlatformInterface.Tick, so the wait below ends
            // only while the platform is being ticked.
            authInterface.Login(ref options, null, (ref LoginCallbackInfo data) =>
            {
                // Results that are not final are skipped, so loginInfo is set only once the login
                // has finished; setting it earlier would end the wait on a passing code.
                if (!Epic.OnlineServices.Common.IsOperationComplete(data.ResultCode)) return;
                
                loginInfo = data;

                // An external login without a linked account yields a continuance token for linking
                if (credentials.Type == LoginCredentialType.ExternalAuth && data.ResultCode == Result.InvalidUser)
                {
                    continuanceToken = data.ContinuanceToken;
                }
            });

            // Cancelling the token makes WaitWhile throw OperationCanceledException; a callback
            // arriving later only writes the captured locals.
            await UniTask.WaitWhile(() => loginInfo == null, PlayerLoopTiming.Update, cancellationToken);

            // InvalidUser with a captured continuance token goes on to the linking branch below.
            if (continuanceToken == null)
            {
                // Without a continuance token every code is checked, including InvalidUser from a
                // non-external login or from an external login that came back without a token.
                EpicInternalUtility.ThrowIfNotSuccess(loginInfo.Value.ResultCode);
            }

            EpicAccountId resultAccountID;
            if (continuanceToken == null)
            {
                resultAccountID = loginInfo.Value.LocalUserId;
            }
            else
            {
                LinkAccountCallbackInfo? linkInfo = null;

                // A Nintendo NSA ID token login links with the NintendoNsaId flag; every other
                // external type links with NoFlags.
                var linkAccountOptions = new LinkAccountOptions()
                {
                    ContinuanceToken = continuanceToken,
                    LinkAccountFlags = credentials.ExternalType == ExternalCredentialType.NintendoNsaIdToken
                        ? LinkAccountFlags.NintendoNsaId
                        : LinkAccountFlags.NoFlags
                };

                // The account id from this callback replaces the login's LocalUserId as the
                // account used for the Connect login and user-info query.
                authInterface.LinkAccount(ref linkAccountOptions, null, (ref LinkAccountCallbackInfo data) =>
                {
                    linkInfo = data;
                });

                await UniTask.WaitWhile(() => linkInfo == null, PlayerLoopTiming.Update, cancellationToken);

                EpicInternalUtility.ThrowIfNotSuccess(linkInfo.Value.ResultCode);

                resultAccountID = linkInfo.Value.LocalUserId;
            }
   
            // The Auth session becomes a Connect session by copying the account's ID token and
            // presenting it as an EpicIdToken credential; this has to follow the login or link so
            // that a token exists for resultAccountID.
            var productUserId = await LoginConnectAndCreateUser(platformInterface, new Connect.Credentials()
            {
                Token = CopyUserIdToken(platformInterface, resultAccountID),
                Type = ExternalCredentialType.EpicIdToken
            }, cancellationToken);
            
            // User info is fetched only after the Connect step has returned, so a Connect failure
            // stops the flow before any user-info query is sent.
            var userInfoData = await ExtractUserInformation(platformInterface, resultAccountID, cancellationToken);
            return (productUserId, userInfoData);
        }
        
        /// <summary>
        /// Signs in to Connect and creates a product user when the credentials have none. For
        /// example, a first-time player gets InvalidUser plus a continuance token and the id comes
        /// from CreateUser, while a returning player gets Success and the login's LocalUserId is
        /// returned directly.
        /// </summary>
        public static async UniTask<ProductUserId> LoginConnectAndCreateUser(
            PlatformInterface platformInterface,
            Connect.Credentials credentials,
            CancellationToken cancellationToken)
        {
            var connectInterface = platformInterface.GetConnectInterface();
 
            ContinuanceToken continuanceToken = null;
            Connect.LoginCallbackInfo? loginInfo = null;

            var loginOptions = new Connect.LoginOptions()
            {
                Credentials = credentials
            };

            connectInterface.Login(ref loginOptions, null, (ref Connect.LoginCallbackInfo data) =>
            {
                if (!Epic.OnlineServices.Common.IsOperationComplete(data.ResultCode)) return;
                
                loginInfo = data;

                // If user not found, use continuance token to create user
                if (data.ResultCode == Result.InvalidUser)
                {
                    continuanceToken = data.ContinuanceToken;
                }
            });

            await UniTask.WaitWhile(() => loginInfo == null, PlayerLoopTiming.Update, cancellationToken);

            // No error if user not found because we will create user below
            if (loginInfo.Value.ResultCode != Result.InvalidUser)
            {
                EpicInternalUtility.ThrowIfNotSuccess(loginInfo.Value.ResultCode);
            }

            // If no continuance token, we're done - just return the product user id
            if (continuanceToken == null)
            {
                return loginInfo.Value.LocalUserId;
            }
            
            Connect.CreateUserCallbackInfo? createUserInfo = null;

            var createUserOptions = new Connect.CreateUserOptions()
            {
                ContinuanceToken = continuanceToken
            };
            
            // CreateUser takes the continuance token from the InvalidUser login; its result code
            // is checked and its LocalUserId becomes the method's result.
            connectInterface.CreateUser(ref createUserOptions, null, (ref Connect.CreateUserCallbackInfo data) =>
            {
                createUserInfo = data;
            });

            await UniTask.WaitWhile(() => createUserInfo == null, PlayerLoopTiming.Update, cancellationToken);
            
            EpicInternalUtility.ThrowIfNotSuccess(createUserInfo.Value.ResultCode);
            
            return createUserInfo.Value.LocalUserId;
        }

        /// <summary>
        /// Asks the service for the account's own profile, with local and target ids both set to
        /// the signed-in account, then copies the cached result out; the query has to finish before
        /// CopyUserInfo so there is data to copy.
        /// </summary>
        private static async UniTask<UserInfoData> ExtractUserInformation(
            PlatformInterface platformInterface,
            EpicAccountId localUserId,
            CancellationToken cancellationToken)
        {        
            var userInfoInterface = platformInterface.GetUserInfoInterface();
            QueryUserInfoCallbackInfo? queryUserInfo = null;

            var queryOptions = new QueryUserInfoOptions()
            {
                LocalUserId = localUserId,
                TargetUserId = localUserId
            };
            
            userInfoInterface.QueryUserInfo(ref queryOptions, null, (ref QueryUserInfoCallbackInfo data) =>
            {
                queryUserInfo = data;
            });

            await UniTask.WaitWhile(() => queryUserInfo == null, PlayerLoopTiming.Update, cancellationToken);
            
            EpicInternalUtility.ThrowIfNotSuccess(queryUserInfo.Value.ResultCode);

            CopyUserInfoOptions options = new CopyUserInfoOptions()
            {
                LocalUserId = localUserId,
                TargetUserId = localUserId
            };

            // CopyUserInfo returns a status and fills the nullable struct; Value is read only
            // after that status has been checked.
            EpicInternalUtility.ThrowIfNotSuccess(userInfoInterface.CopyUserInfo(ref options, out UserInfoData? copyUserInfo));

            return copyUserInfo.Value;
        }

        /// <summary>
        /// Ends the Auth session, then deletes persisted auth; the steps run in this order, and
        /// each result is checked before the next begins.
        /// </summary>
        public static async UniTask Logout(PlatformInterface platformInterface, EpicAccountId localUserID, CancellationToken cancellationToken)
        {
            var authInterface = platformInterface.GetAuthInterface();
            LogoutCallbackInfo? logoutInfo = null;

            var logoutOptions = new LogoutOptions()
            {
                LocalUserId = localUserID
            };

            authInterface.Logout(ref logoutOptions, null, (ref LogoutCallbackInfo data) =>
            {
                logoutInfo = data;
            });
            
            await UniTask.WaitWhile(() => logoutInfo == null, PlayerLoopTiming.Update, cancellationToken);

            EpicInternalUtility.ThrowIfNotSuccess(logoutInfo.Value.ResultCode);

            DeletePersistentAuthCallbackInfo? deleteAuthInfo = null;

            var deleteAuthOptions = new DeletePersistentAuthOptions()
            {
                RefreshToken = null
            };

            authInterface.DeletePersistentAuth(ref deleteAuthOptions, null, (ref DeletePersistentAuthCallbackInfo data) =>
            {
                deleteAuthInfo = data;
            });

            await UniTask.WaitWhile(() => deleteAuthInfo == null, PlayerLoopTiming.Update, cancellationToken);

            // NotFound means there was no persisted auth to delete, so it is accepted; any other
            // code goes to ThrowIfNotSuccess.
            if (deleteAuthInfo.Value.ResultCode != Result.NotFound)
            {
                EpicInternalUtility.ThrowIfNotSuccess(deleteAuthInfo.Value.ResultCode);
            }
        }

        /// <summary>
        /// Copies the account's ID token from the Auth interface without a network call and returns
        /// its JSON Web Token string, which LoginWithCredentials presents to Connect; the account
        /// has to be logged in for the copy to succeed.
        /// </summary>
        public static string CopyUserIdToken(PlatformInterface platformInterface,
            EpicAccountId localUserId)
        {
            var authInterface = platformInterface.GetAuthInterface();

            var copyIdTokenOptions = new Epic.OnlineServices.Auth.CopyIdTokenOptions() {AccountId = localUserId};
            EpicInternalUtility.ThrowIfNotSuccess(authInterface.CopyIdToken(ref copyIdTokenOptions, out var idToken));

            return idToken.Value.JsonWebToken;
        }
        
        /// <summary>
        /// An empty string skips validation and is sent as the payload unchanged; null or
        /// whitespace-only strings are passed to ValidateConnectStringOrThrow and rejected.
        /// </summary>
        public static void SetCustomInvite(PlatformInterface platformInterface, ProductUserId userID, string connectString)
        {
            if (connectString != "")
            {
                ValidateConnectStringOrThrow(connectString);
            }

            var customInvitesInterface = platformInterface.GetCustomInvitesInterface();
            var setCustomInviteOptions = new Epic.OnlineServices.CustomInvites.SetCustomInviteOptions
            {
                LocalUserId = userID,
                Payload = connectString
            };
            EpicInternalUtility.ThrowIfNotSuccess(customInvitesInterface.SetCustomInvite(ref setCustomInviteOptions));
        }

        /// <summary>
        /// Validates the string, sets it as the player's custom invite, opens the friends overlay,
        /// then waits until the overlay is no longer visible. Because validation runs here first,
        /// an empty string is rejected on this path even though SetCustomInvite alone accepts it.
        /// </summary>
        public static async UniTask InviteFriendsWithOverlay(PlatformInterface platformInterface, EpicAccountId accountId, ProductUserId userID, string connectString, CancellationToken cancellationToken)
        {
            ValidateConnectStringOrThrow(connectString);

            SetCustomInvite(platformInterface, userID, connectString);
            ShowFriendsCallbackInfo? result = null;
            var uiInterface = platformInterface.GetUIInterface();
            var showFriendsOptions = new ShowFriendsOptions
            {
                LocalUserId = accountId
            };
            uiInterface.ShowFriends(ref showFriendsOptions, null,
                (ref ShowFriendsCallbackInfo data) =>
                {
                    result = data;
                });

            await UniTask.WaitWhile(() => !result.HasValue, PlayerLoopTiming.Update, cancellationToken);
            // NoChange from ShowFriends is accepted rather than checked, and the method still goes
            // on to wait for the overlay.
            if (result.Value.ResultCode != Result.NoChange)
            {
                EpicInternalUtility.ThrowIfNotSuccess(result.Value.ResultCode);
            }
            
            // show friends will return prior to overlay completion on some platforms
            await UniTask.WaitWhile(() => IsFriendsOverlayVisible(platformInterface, accountId), PlayerLoopTiming.Update, cancellationToken);
        }

        /// <summary>
        /// Reports whether the friends overlay is showing for this account;
        /// InviteFriendsWithOverlay polls it each Update until it returns false.
        /// </summary>
        public static bool IsFriendsOverlayVisible(PlatformInterface platformInterface, EpicAccountId accountId)
        {
            var uiInterface = platformInterface.GetUIInterface();
            var options = new GetFriendsVisibleOptions()
            {
                LocalUserId = accountId
            };
            return uiInterface.GetFriendsVisible(ref options);
        }

        /// <summary>
        /// Builds a presence modification holding raw rich text, submits it with SetPresence, and
        /// waits for the service's result.
        /// </summary>
        public static async UniTask SetPresence(
            PlatformInterface platformInterface,
            EpicAccountId accountId,
            string presence,
            CancellationToken cancellationToken)
        {
            var presenceInterface = platformInterface.GetPresenceInterface();

            var createModificationOptions = new Epic.OnlineServices.Presence.CreatePresenceModificationOptions
            {
                LocalUserId = accountId
            };
            // The handle obtained here is released in the finally block below, so it is freed on
            // success, on a failed result code and on cancellation alike.
            EpicInternalUtility.ThrowIfNotSuccess(presenceInterface.CreatePresenceModification(ref createModificationOptions, out var modificationHandle));
            
            try
            {
                var setRawRichTextOptions = new Epic.OnlineServices.Presence.PresenceModificationSetRawRichTextOptions
                {
                    RichText = presence
                };
                EpicInternalUtility.ThrowIfNotSuccess(modificationHandle.SetRawRichText(ref setRawRichTextOptions));

                Epic.OnlineServices.Presence.SetPresenceCallbackInfo? result = null;

                var setPresenceOptions = new Epic.OnlineServices.Presence.SetPresenceOptions()
                {
                    LocalUserId = accountId,
                    PresenceModificationHandle = modificationHandle
                };
                presenceInterface.SetPresence(ref setPresenceOptions, null,
                    (ref Epic.OnlineServices.Presence.SetPresenceCallbackInfo data) =>
                    {
                        result = data;
                    });
                    
                await UniTask.WaitWhile(() => !result.HasValue, PlayerLoopTiming.Update, cancellationToken);
                EpicInternalUtility.ThrowIfNotSuccess(result.Value.ResultCode);
            }
            finally
            {
                modificationHandle.Release();
            }
        }
        
        /// <summary>
        /// Fills the SDK's cache of achievement definitions for GetAchievementDefinitions to read;
        /// it returns nothing and only checks the result code.
        /// </summary>
        public static async UniTask QueryAchievementDefinitions(AchievementsInterface achievementsInterface, ProductUserId productUserId, CancellationToken cancellationToken)
        {
            OnQueryDefinitionsCompleteCallbackInfo? result = null;
            var options = new QueryDefinitionsOptions()
            {
                LocalUserId = productUserId
            };
            achievementsInterface.QueryDefinitions(ref options, null,
                (ref OnQueryDefinitionsCompleteCallbackInfo data) =>
                {
                    result = data;
                });
            await UniTask.WaitWhile(() => !result.HasValue, PlayerLoopTiming.Update, cancellationToken);
            EpicInternalUtility.ThrowIfNotSuccess(result.Value.ResultCode);
        }

        /// <summary>
        /// Fills the SDK's cache of the player's own achievement progress, with local and target
        /// set to the same id, for GetPlayerAchievements to read afterwards.
        /// </summary>
        public static async UniTask QueryPlayerAchievements(AchievementsInterface achievementsInterface, ProductUserId productUserId, CancellationToken cancellationToken)
        {
            OnQueryPlayerAchievementsCompleteCallbackInfo? result = null;
            var options = new QueryPlayerAchievementsOptions()
            {
                LocalUserId = productUserId,
                TargetUserId = productUserId
            };
            achievementsInterface.QueryPlayerAchievements(ref options, null,
                (ref OnQueryPlayerAchievementsCompleteCallbackInfo data) =>
                {
                    result = data;
                });
            await UniTask.WaitWhile(() => !result.HasValue, PlayerLoopTiming.Update, cancellationToken);
            EpicInternalUtility.ThrowIfNotSuccess(result.Value.ResultCode);
        }

        /// <summary>
        /// Ensure you call <see cref="QueryPlayerAchievements"/> prior to calling this method.
        /// </summary>
        public static Epic.OnlineServices.Achievements.PlayerAchievement[] GetPlayerAchievements(AchievementsInterface achievementsInterface, ProductUserId productUserId)
        {
            var countOptions = new GetPlayerAchievementCountOptions()
            {
                UserId = productUserId
            };
            // Counts the cached achievements for the same product user id that the query used.
            var count = achievementsInterface.GetPlayerAchievementCount(ref countOptions);

            // The unsigned count sizes the array directly, so a count of zero returns an empty
            // array with no copy calls. With a count of 3, indices 0, 1 and 2 are copied in order,
            // and each copy's status is checked before its Value is stored.
            var achievements = new Epic.OnlineServices.Achievements.PlayerAchievement[count];
            for (uint i = 0; i < count; i++)
            {
                var options = new CopyPlayerAchievementByIndexOptions()
                {
                    AchievementIndex = i,
                    LocalUserId = productUserId,
                    TargetUserId = productUserId
                };
                EpicInternalUtility.ThrowIfNotSuccess(achievementsInterface.CopyPlayerAchievementByIndex(ref options, out var player));
                achievements[i] = player.Value;
            }
            return achievements;
        }
        
        /// <summary>
        /// Ensure you call <see cref="QueryAchievementDefinitions"/> prior to calling this method.
        /// </summary>
        public static Epic.OnlineServices.Achievements.DefinitionV2[] GetAchievementDefinitions(AchievementsInterface achievementsInterface, ProductUserId productUserId)
        {
            var options = new GetAchievementDefinitionCountOptions();
            // The count and copy options here carry no user id, so the productUserId parameter
            // plays no part in what is read.
            var count = achievementsInterface.GetAchievementDefinitionCount(ref options);

            var definitions = new Epic.OnlineServices.Achievements.DefinitionV2[count];
            for (uint i = 0; i < count; i++)
            {
                var copyOptions = new CopyAchievementDefinitionV2ByIndexOptions()
                {
                    AchievementIndex = i
                };
                EpicInternalUtility.ThrowIfNotSuccess(achievementsInterface.CopyAchievementDefinitionV2ByIndex(ref copyOptions, out var definition));
                definitions[i] = definition.Value;
            }
            return definitions;
        }

        /// <summary>
        /// Loads the player's own stats into the Stats interface, with local and target set to the
        /// same id; like the achievement queries it returns nothing and only checks the result
        /// code.
        /// </summary>
        public static async UniTask QueryStats(Epic.OnlineServices.Stats.StatsInterface statsInterface, ProductUserId productUserId, CancellationToken cancellationToken)
        {
            Epic.OnlineServices.Stats.OnQueryStatsCompleteCallbackInfo? result = null;
            var options = new Epic.OnlineServices.Stats.QueryStatsOptions
            {
                LocalUserId = productUserId,
                TargetUserId = productUserId
            };

            statsInterface.QueryStats(ref options, null,
                (ref Epic.OnlineServices.Stats.OnQueryStatsCompleteCallbackInfo data) =>
                {
                    result = data;
                });
            await UniTask.WaitWhile(() => !result.HasValue, PlayerLoopTiming.Update, cancellationToken);
            EpicInternalUtility.ThrowIfNotSuccess(result.Value.ResultCode);
        }

        /// <summary>
        /// Throws an ArgumentException naming the parameter for null, empty or whitespace-only
        /// strings; any other string passes through untouched.
        /// </summary>
        private static void ValidateConnectStringOrThrow(string connectString)
        {
            if (string.IsNullOrWhiteSpace(connectString))
            {
                throw new ArgumentException($"{nameof(connectString)} was null, empty, or whitespace.", nameof(connectString));
            }
        }

        /// <summary>
        /// Runs fire-and-forget from the SDK log callback; the SDK level decides which EpicLogger
        /// method receives the message.
        /// </summary>
        private static async UniTask InternalLogMessage(string message, Epic.OnlineServices.Logging.LogLevel logLevel)
        {
            // Hop on to main thread as some loggers are not thread safe (Unity for example)
            await UniTask.SwitchToMainThread();

            // Fatal and Error both map to LogError, Warning and Info map one to one, and every
            // other level, such as Verbose, falls to LogVerbose.
            switch(logLevel)
            {
                case Epic.OnlineServices.Logging.LogLevel.Fatal:
                case Epic.OnlineServices.Logging.LogLevel.Error:
                    // default(Domain) is passed at every level, so all SDK messages are logged
                    // under the same domain value.
                    EpicLogger.LogError(message, default(Domain));
                    break;
                case Epic.OnlineServices.Logging.LogLevel.Warning:
                    EpicLogger.LogWarn(message, default(Domain));
                    break;
                case Epic.OnlineServices.Logging.LogLevel.Info:
                    EpicLogger.LogInfo(message, default(Domain));
                    break;
                default:
                    EpicLogger.LogVerbose(message, default(Domain));
                    break;
            }
        }
    }
}
