/*
 * Two 32-bit fields, address then size, laid out sequentially with 2-byte packing: eight bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace System.Drawing.IconLib
{
    //PE structure

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    [Author("Doe, John")]
    internal struct IMAGE_DATA_DIRECTORY
    {
        public UInt32 VirtualAddress;
        public UInt32 Size;
    }
}
