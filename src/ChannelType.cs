/// <summary>
/// The store channels a build can be made for.
/// </summary>
public enum ChannelType
{
    Android_JD,
    Android_DY
}
