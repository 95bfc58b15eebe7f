/*
 * Sequential, 2-byte packed DIB header followed by 256 RGBQUAD colour entries, marshalled inline
 * as a fixed array.
 */
using System.Runtime.InteropServices;

namespace System.Drawing.IconLib
{
    //BMP structure

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    [Author("Doe, John")]
    internal struct BITMAPINFO
    {
        public BITMAPINFOHEADER icHeader; // DIB header
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public RGBQUAD[] icColors;
    }
}
