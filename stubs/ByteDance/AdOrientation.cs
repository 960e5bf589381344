// Stand-in for the ByteDance union ad SDK type AdOrientation.
namespace ByteDance.Union
{
    /// <summary>
    /// The screen orientation an ad is shown in.
    /// </summary>
    public enum AdOrientation
    {
        Vertical,
        Horizontal,
    }
}
