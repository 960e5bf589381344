/*
 * Converts AdOrientation values to integer codes as an extension method: Vertical becomes 1,
 * Horizontal 2, and any other value throws NotSupportedException.
 */
namespace ByteDance.Union
{
    using System;

    internal static class AdOrientationAndroid
    {
        public static int ToAndroid(this AdOrientation orientation)
        {
            switch (orientation)
            {
                case AdOrientation.Vertical: return 1;
                case AdOrientation.Horizontal: return 2;
                default: throw new NotSupportedException($"Unknown AdOrientation: {orientation}");
            }
        }
    }
}
