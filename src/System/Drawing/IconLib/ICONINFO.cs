using System;
using System.Runtime.InteropServices;

namespace System.Drawing.IconLib
{
    /// <summary>
    /// Fields are laid out at their natural alignment, as the native ICONINFO is, so in a 64-bit
    /// process the handles start at offset 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [Author("Doe, John")]
    internal struct ICONINFO
    {
        /// <summary>
        /// A bool field is marshalled as a four byte Win32 BOOL by default.
        /// </summary>
        public bool fIcon;
        public uint xHotspot;
        public uint yHotspot;
        public IntPtr hbmMask;
        public IntPtr hbmColor;
    }
}
