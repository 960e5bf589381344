/// <summary>
/// Build settings: the channel this build ships on.
/// </summary>
public static class Setting
{
    /// <summary>
    /// This build is the Midavan channel.
    /// </summary>
    public static readonly PlatformType Channeltype = PlatformType.Midavan;
}

/// <summary>
/// The channels a build can ship on.
/// </summary>
public enum PlatformType
{
    Midavan,
}
