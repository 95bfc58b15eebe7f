/*
 * PNGEncoder is the icon-image encoder for PNG-stored entries. Read decodes exactly resourceSize
 * bytes as a PNG bitmap, converts it through a temporary IconImage, and copies that image's
 * encoder state into this one. Write and ImageSize both re-encode the current icon bitmap to PNG
 * in memory, one to output it and one to measure its byte length.
 */
using System.Text;
using System.IO;
using System.Drawing.IconLib.Exceptions;

namespace System.Drawing.IconLib.BitmapEncoders
{
    [Author("Doe, Jane")]
    internal class PNGEncoder : ImageEncoder
    {

        public PNGEncoder() : base() { }

        #region Public Properties

        public override IconImageFormat IconImageFormat
        {
            get
            {
                return (IconImageFormat.PNG);
            }
        }

        /// <summary>
        /// The size comes from running a full PNG encode, so each read of this property costs as
        /// much as Write.
        /// </summary>
        public override int ImageSize
        {
            get
            {
                MemoryStream memoryStream = new MemoryStream();
                using (Bitmap bitmap = this.Icon.ToBitmap())
                    bitmap.Save(memoryStream, Drawing.Imaging.ImageFormat.Png);
                return ((int)memoryStream.Length);
            }
        }

        #endregion

        #region Public Methods

        public override void Read(Stream stream, int resourceSize)
        {
            // A negative size, or one larger than the bytes left in a seekable stream, is rejected
            // before any read; non-seekable streams skip the length check.
            if (resourceSize < 0 || (stream.CanSeek && resourceSize > stream.Length - stream.Position))
                throw new InvalidMultiIconFileException();

            // ReadBytes reads on until it has resourceSize bytes, where one Read may return fewer.
            byte[] buffer = new BinaryReader(stream).ReadBytes(resourceSize);
            MemoryStream memoryStream = new MemoryStream(buffer);

            // The bitmap is set into an IconImage with a null mask and Color.Transparent, and that
            // image's encoder is copied into this one before the temporary objects go out of use.
            Bitmap bitmap = new Bitmap(memoryStream);
            IconImage iconImage = new IconImage();
            iconImage.Set(bitmap, null, Color.Transparent);
            bitmap.Dispose();
            this.CopyFrom(iconImage.Encoder);
        }

        public override void Write(System.IO.Stream stream)
        {
            MemoryStream memoryStream = new MemoryStream();
            using (Bitmap bitmap = this.Icon.ToBitmap())
                bitmap.Save(memoryStream, Drawing.Imaging.ImageFormat.Png);
            // GetBuffer can return an array longer than the written data, so only Length bytes are
            // written out.
            byte[] buffer = memoryStream.GetBuffer();

            stream.Write(buffer, 0, (int)memoryStream.Length);
        }

        #endregion

    } // end class PNGEncoder

} // end namespace
