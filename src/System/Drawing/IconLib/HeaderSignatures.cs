namespace System.Drawing.IconLib {
    //Numbers that appear at the beginning of images
    [Author("Doe, John")]
    internal enum HeaderSignatures {
        /// <summary>
        /// Each value is the two or four ASCII bytes read little endian, as the trailing comments
        /// show.
        /// </summary>
        IMAGE_DOS_SIGNATURE = 0x5A4D, //MZ
        IMAGE_OS2_SIGNATURE = 0x454E, //NE
        IMAGE_NT_SIGNATURE = 0x00004550 //PE00
    }
}
