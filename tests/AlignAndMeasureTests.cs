/*
 * Checks the number and alignment helpers against fixed values: alignment mapped between the PDF
 * component's IacHorzAlign and HorizontalAlignment, values snapped to a step, lengths converted
 * between twips, centimetres and pixels, and twips turned into device pixels of a Graphics. Each
 * fact calls the helpers directly and compares results, with no shared state.
 */
using Amyuni.PDFCreator;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace brireTor.Tests
{
    public class AlignAndMeasureTests
    {
        [Fact]
        public void AlignmentMapsBothWays()
        {
            Assert.Equal(HorizontalAlignment.Center, AlignConverter.ToWindowsAllign(IacHorzAlign.HAlignCenter));
            Assert.Equal(HorizontalAlignment.Right, AlignConverter.ToWindowsAllign(IacHorzAlign.HAlignRight));
            // An undefined alignment maps to Left.
            Assert.Equal(HorizontalAlignment.Left, AlignConverter.ToWindowsAllign(IacHorzAlign.HAlignUndefined));
            Assert.Equal(IacHorzAlign.HAlignRight, AlignConverter.FromWindowsAlign(HorizontalAlignment.Right));
            Assert.Equal(IacHorzAlign.HAlignCenter, AlignConverter.FromWindowsAlign(HorizontalAlignment.Center));
            Assert.Equal(IacHorzAlign.HAlignLeft, AlignConverter.FromWindowsAlign(HorizontalAlignment.Left));
        }

        [Fact]
        public void RoundToSnapsInEachDirection()
        {
            // Without a direction the value goes to the nearest multiple: 23 to 20, 27 to 30, and
            // 20 stays.
            Assert.Equal(20, MathUtil.RoundTo(23, 10));
            Assert.Equal(30, MathUtil.RoundTo(27, 10));
            Assert.Equal(20, MathUtil.RoundTo(20, 10));
            // Up and Left give the lower multiple, Down and Right the higher; a value already on a
            // multiple moves a whole step, 20 to 10 or to 30.
            Assert.Equal(20, MathUtil.RoundTo(23, 10, SnapDirection.Up));
            Assert.Equal(10, MathUtil.RoundTo(20, 10, SnapDirection.Left));
            Assert.Equal(30, MathUtil.RoundTo(23, 10, SnapDirection.Down));
            Assert.Equal(30, MathUtil.RoundTo(20, 10, SnapDirection.Right));
        }

        [Fact]
        public void MeasurementsConvertBetweenUnits()
        {
            // 1134 twips are 2 cm and 2.5 cm are 1417 twips; from twips 100.6 gives 101, to twips
            // 100.
            Assert.Equal(2.0, MathUtil.FromTwips(1134, MeasurementUnits.cm));
            Assert.Equal(1417, MathUtil.ToTwips(2.5, MeasurementUnits.cm));
            Assert.Equal(101, MathUtil.FromTwips(100.6, MeasurementUnits.Twips));
            Assert.Equal(100, MathUtil.ToTwips(100.6, MeasurementUnits.Twips));
            // 720 twips are 48 pixels, 15 twips a pixel, which is 96 pixels an inch at 1440 twips
            // an inch.
            Assert.Equal(48, MathUtil.FromTwips(720, MeasurementUnits.Pixels));
            Assert.Equal(720, MathUtil.ToTwips(48, MeasurementUnits.Pixels, MeasureDirection.Vertical));
        }

        [Fact]
        public void TwipsBecomeDevicePixelsOfTheGraphics()
        {
            using (var bitmap = new Bitmap(10, 10))
            {
                // 720 twips are half an inch: 96 pixels at 192 dpi across, 48 at 96 dpi down.
                bitmap.SetResolution(192, 96);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    Assert.Equal(96, graphics.ConvertTwipsToXPixels(720));
                    Assert.Equal(48, graphics.ConvertTwipsToYPixels(720));
                }
            }
        }
    }
}
