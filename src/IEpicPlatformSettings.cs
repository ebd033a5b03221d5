namespace Calviren.Platform.EOS;

/// <summary>
/// The game's settings for starting Epic Online Services, handed in by the game.
/// </summary>
public interface IEpicPlatformSettings
{
    /// <summary>The product name the SDK is initialized with.</summary>
    string ProductName { get; }

    /// <summary>The product ID from the developer portal.</summary>
    string ProductId { get; }

    /// <summary>The sandbox ID from the developer portal.</summary>
    string SandboxId { get; }

    /// <summary>The deployment ID from the developer portal.</summary>
    string DeploymentId { get; }

    /// <summary>The client ID of the game's client credentials.</summary>
    string ClientId { get; }

    /// <summary>The client secret of the game's client credentials.</summary>
    string ClientSecret { get; }

    /// <summary>The least severe level of the SDK's log that reaches the game's logger.</summary>
    PlatformLogLevel LogLevel { get; }
}
