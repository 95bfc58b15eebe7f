/*
 * PE file header fields laid out sequentially with 2-byte packing, which leaves no padding, so the
 * struct totals 20 bytes in declared order.
 */
using System.Runtime.InteropServices;

namespace System.Drawing.IconLib {
    //PE structure

    [StructLayout(LayoutKind.Sequential , Pack = 2)]
    [Author("Doe, John")]
    internal struct IMAGE_FILE_HEADER {
        public ushort Machine;
        public ushort NumberOfSections;
        public uint TimeDateStamp;
        public uint PointerToSymbolTable;
        public uint NumberOfSymbols;
        public ushort SizeOfOptionalHeader;
        public ushort Characteristics;
    }
}
