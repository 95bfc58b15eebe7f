/*
 * One four-byte BMP colour-table entry in blue, green, red, reserved order, the order ImageEncoder
 * writes it.
 */
using System.Runtime.InteropServices;

namespace System.Drawing.IconLib
{
    //BMP structure

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct RGBQUAD
    {
        public byte rgbBlue;
        public byte rgbGreen;
        public byte rgbRed;
        public byte rgbReserved;
    }
}
