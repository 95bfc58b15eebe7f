using System;
using System.Runtime.InteropServices;

namespace System.Drawing.IconLib
{
    /// <summary>
    /// Packing 1 sets the field offsets here; the handles follow the three leading fields without
    /// padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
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
