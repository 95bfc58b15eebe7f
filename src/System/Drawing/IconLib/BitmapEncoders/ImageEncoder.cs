using System.IO;

namespace System.Drawing.IconLib.BitmapEncoders
{
    /// <summary>
    /// One icon image, kept as its BMP parts: the header, the colour table, the XOR pixel bits and
    /// the AND mask. Each format reads and writes those parts in its own way.
    /// </summary>
    internal abstract class ImageEncoder
    {
        internal BITMAPINFOHEADER Header;
        internal RGBQUAD[] Colors = new RGBQUAD[0];
        internal byte[] XOR = new byte[0];
        internal byte[] AND = new byte[0];

        protected ImageEncoder() { }

        #region Public Properties

        public abstract IconImageFormat IconImageFormat { get; }

        /// <summary>
        /// The number of bytes that Write puts out.
        /// </summary>
        public abstract int ImageSize { get; }

        /// <summary>
        /// An icon holding this one image in BMP form.
        /// </summary>
        public Icon Icon
        {
            get
            {
                MemoryStream memoryStream = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(memoryStream);
                WriteIconDirectory(writer, Header.biWidth, Header.biHeight / 2, Header.biBitCount,
                                   40 + Colors.Length * 4 + XOR.Length + AND.Length);
                writer.Write(Header.biSize);
                writer.Write(Header.biWidth);
                writer.Write(Header.biHeight);
                writer.Write(Header.biPlanes);
                writer.Write(Header.biBitCount);
                writer.Write(Header.biCompression);
                writer.Write(Header.biSizeImage);
                writer.Write(Header.biXPelsPerMeter);
                writer.Write(Header.biYPelsPerMeter);
                writer.Write(Header.biClrUsed);
                writer.Write(Header.biClrImportant);
                foreach (RGBQUAD color in Colors)
                {
                    writer.Write(color.rgbBlue);
                    writer.Write(color.rgbGreen);
                    writer.Write(color.rgbRed);
                    writer.Write(color.rgbReserved);
                }
                writer.Write(XOR);
                writer.Write(AND);
                writer.Flush();
                memoryStream.Position = 0;
                return new Icon(memoryStream);
            }
        }

        #endregion

        #region Public Methods

        public abstract void Read(Stream stream, int resourceSize);

        public abstract void Write(Stream stream);

        /// <summary>
        /// Takes the parts of another encoder.
        /// </summary>
        public void CopyFrom(ImageEncoder encoder)
        {
            Header = encoder.Header;
            Colors = encoder.Colors;
            XOR = encoder.XOR;
            AND = encoder.AND;
        }

        /// <summary>
        /// Writes the directory of a one-image icon file: reserved 0, type 1, count 1, then the
        /// entry (no palette count, planes 1) whose image follows at offset 22.
        /// </summary>
        internal static void WriteIconDirectory(BinaryWriter writer, int width, int height, int bitCount, int imageSize)
        {
            writer.Write((ushort)0);
            writer.Write((ushort)1);
            writer.Write((ushort)1);
            writer.Write((byte)width);
            writer.Write((byte)height);
            writer.Write((byte)0);
            writer.Write((byte)0);
            writer.Write((ushort)1);
            writer.Write((ushort)bitCount);
            writer.Write(imageSize);
            writer.Write(22);
        }

        #endregion
    }
}
