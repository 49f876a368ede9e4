/*
 * Snaps integer coordinates to a grid and converts between twips, centimetres and screen pixels.
 * FromTwips and ToTwips dispatch by unit. Their pixel paths call GetPPI on every conversion, and
 * GetPPI reads the screen's resolution through user32 and gdi32, acquiring and releasing the
 * screen device context each time.
 */
using System;
using System.Runtime.InteropServices;

namespace brireTor
{
    public static class MathUtil
    {
        [DllImport("user32.dll", EntryPoint="GetDC")]
        static extern IntPtr GetDC(IntPtr hWnd);
        
        [DllImport("user32.dll", EntryPoint="ReleaseDC")]
        static extern bool ReleaseDC(IntPtr hWnd, IntPtr hDC);
        
        [DllImport("gdi32.dll", EntryPoint="GetDeviceCaps")]
        static extern int GetDeviceCaps(IntPtr hdc, int devCap);

        /// <summary>
        /// aligns an object to the nearest gridSize increment
        /// </summary>
        /// <param name="inputValue">input value</param>
        /// <param name="gridSize">grid unit size</param>
        /// <returns>aligned value</returns>
        public static int RoundTo(int inputValue, int gridSize)
        {
            return RoundTo(inputValue, gridSize, SnapDirection.Closest);
        }

        /// <summary>
        /// aligns an object to the nearest within the given direction
        /// </summary>
        public static int RoundTo(int inputValue, int gridSize, SnapDirection direction)
        {
            int outputValue = inputValue;
            // The remainder keeps the sign of inputValue, e.g. -23 % 10 is -3, so Closest moves
            // -23 to -20. A gridSize of zero throws DivideByZeroException.
            int remainder = inputValue % gridSize;
            switch(direction)
            {
                case SnapDirection.Up:
                case SnapDirection.Left:
                    // Always moves at least one step: with grid 10, 23 becomes 20 and an already
                    // aligned 20 becomes 10.
                    outputValue -= (remainder == 0 ? gridSize : remainder);
                    break;
                case SnapDirection.Down:
                case SnapDirection.Right:
                    // Likewise 23 becomes 30, and an aligned 20 also becomes 30.
                    outputValue += gridSize - remainder;
                    break;
                case SnapDirection.Closest:
                    // Ties go down. With grid 10, 25 has remainder 5, which is not above 5, so it
                    // becomes 20, while 26 becomes 30.
                    if(remainder > gridSize/2)
                        outputValue += gridSize - remainder;
                    else
                        outputValue -= remainder;
                    break;
            }
            return outputValue;
        }

        #region UNITS CONVERSION

        /// <summary>
        /// 567 twips per centimetre is 1440 per inch divided by 2.54, rounded. The twips path
        /// rounds to whole twips, while the pixel path truncates the input to int first.
        /// </summary>
        public static double FromTwips(double twips, MeasurementUnits units, MeasureDirection direction = MeasureDirection.Horizontal)
        {
            double convertedValue = twips;
            switch (units)
            {
                case MeasurementUnits.cm:
                    convertedValue = twips / 567;
                    break;
                case MeasurementUnits.Pixels:
                    convertedValue = ConvertTwipsToPixels((int)twips, direction);
                    break;
                case MeasurementUnits.Twips:
                default:
                    convertedValue = Math.Round(twips, 0);
                    break;
            }
            return convertedValue;
        }

        /// <summary>
        /// Units the switch does not match keep the truncated input as twips. Results are truncated
        /// too, e.g. 1.5 cm gives 850, not 850.5.
        /// </summary>
        public static int ToTwips(double input, MeasurementUnits units, MeasureDirection direction = MeasureDirection.Horizontal)
        {
            int result = (int)input;
            switch(units)
            {
                case MeasurementUnits.cm:
                    result = (int)(input * 567);
                    break;
                case MeasurementUnits.Pixels:
                    result = ConvertPixelsToTwips((int)input, direction);
                    break;
                case MeasurementUnits.Twips:
                    break;
            }
            return result;
        }

        public static int ConvertTwipsToPixels(int twips, MeasureDirection direction)
        {
            // At 96 PPI, 1440 twips gives 96 pixels. The cast truncates, so 20 twips gives 1
            // rather than 1.33.
            return (int)((double)twips * GetPPI(direction) / 1440);
        }

        public static int ConvertPixelsToTwips(int pixels, MeasureDirection direction)
        {
            // The inverse: 96 pixels at 96 PPI gives 1440 twips, truncated toward zero.
            return (int)(pixels * 1440d / GetPPI(direction));
        }

        public static int GetPPI(MeasureDirection direction)
        {
            int ppi;
            // GetDC with a zero handle returns the device context of the whole screen. It is
            // released right after the query, so every call reads the PPI afresh.
            IntPtr screenDC = GetDC(IntPtr.Zero);
            if(direction == MeasureDirection.Horizontal)
                ppi = GetDeviceCaps(screenDC, (int)DeviceContextCaps.DCaps_PixelsPerInchX);
            else
                ppi = GetDeviceCaps(screenDC, (int)DeviceContextCaps.DCaps_PixelsPerInchY);

            ReleaseDC(IntPtr.Zero, screenDC);
            return ppi;
        }
        #endregion UNITS CONVERSION
    }
}
