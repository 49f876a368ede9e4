/*
 * Maps horizontal text alignment between the PDF component's enumeration and the Windows Forms
 * one.
 */
using Amyuni.PDFCreator;

using System.Windows.Forms;

namespace brireTor
{ 
    public static class AlignConverter
    {
        /// <summary>
        /// HAlignUndefined and any value without a case become Left.
        /// </summary>
        public static HorizontalAlignment ToWindowsAllign(IacHorzAlign align)
        {
            // Left is the starting value, so it is kept whenever no case matches.
            HorizontalAlignment r = HorizontalAlignment.Left;
            switch (align)
            {
                case IacHorzAlign.HAlignCenter:
                    r = HorizontalAlignment.Center;
                    break;
                case IacHorzAlign.HAlignLeft:
                    r = HorizontalAlignment.Left;
                    break;
                case IacHorzAlign.HAlignRight:
                    r = HorizontalAlignment.Right;
                    break;
                case IacHorzAlign.HAlignUndefined:
                    r = HorizontalAlignment.Left;
                    break;
            }
            return r;
        }

        /// <summary>
        /// Any value without a case becomes HAlignLeft. A round trip does not preserve
        /// HAlignUndefined, because it becomes Left and then HAlignLeft.
        /// </summary>
        public static IacHorzAlign FromWindowsAlign(HorizontalAlignment align)
        {
            IacHorzAlign r = IacHorzAlign.HAlignLeft;
            switch (align)
            {
                case HorizontalAlignment.Center:
                    r = IacHorzAlign.HAlignCenter;
                    break;
                case HorizontalAlignment.Left:
                    r = IacHorzAlign.HAlignLeft;
                    break;
                case HorizontalAlignment.Right:
                    r = IacHorzAlign.HAlignRight;
                    break;
            }
            return r;
        }
    }
}
