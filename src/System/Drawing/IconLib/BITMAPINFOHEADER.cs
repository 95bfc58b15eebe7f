using System.Runtime.InteropServices;

namespace System.Drawing.IconLib
{
    //BMP structure

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct BITMAPINFOHEADER
    {
        /// <summary>
        /// biHeight of an icon image counts the XOR and AND bitmaps together, twice the icon
        /// height.
        /// </summary>
        public uint biSize;
        public int biWidth;
        public int biHeight;
        public ushort biPlanes;
        public ushort biBitCount;
        public uint biCompression;
        public uint biSizeImage;
        public int biXPelsPerMeter;
        public int biYPelsPerMeter;
        public uint biClrUsed;
        public uint biClrImportant;
    }
}
