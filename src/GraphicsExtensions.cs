/*
 * Converts twips, at 1440 per inch, into device pixels using the horizontal or vertical resolution
 * of the Graphics object.
 */
using System.Drawing;

namespace brireTor
{
    static class GraphicsExtensions
    {
        public static int ConvertTwipsToXPixels(this Graphics source, int twips)
        {
            // how many inches per twip
            const double inchesPerTwip = 1.0 / 1440.0;

            // The result is truncated toward zero; for example, 720 twips at 96 DPI gives 48
            // pixels.
            return (int)(twips * inchesPerTwip * source.DpiX);
        }

        public static int ConvertTwipsToYPixels(this Graphics source, int twips)
        {
            // how many inches per twip
            const double inchesPerTwip = 1.0 / 1440.0;

            return (int)(twips * inchesPerTwip * source.DpiY);
        }
    }
}
