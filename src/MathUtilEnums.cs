/*
 * The enumerations that MathUtil takes.
 */
namespace brireTor
{
    public enum SnapDirection
    {
        Up,
        Down,
        Left,
        Right,
        Closest
    }

    public enum MeasurementUnits
    {
        Twips,
        cm,
        Pixels
    }

    public enum MeasureDirection
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// GetDeviceCaps indexes (LOGPIXELSX and LOGPIXELSY).
    /// </summary>
    public enum DeviceContextCaps
    {
        DCaps_PixelsPerInchX = 88,
        DCaps_PixelsPerInchY = 90
    }
}
