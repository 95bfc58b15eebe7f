using System.Drawing.IconLib.BitmapEncoders;

namespace System.Drawing.IconLib
{
    /// <summary>
    /// One image of an icon, held by its encoder.
    /// </summary>
    public class IconImage
    {
        private ImageEncoder mEncoder = new PNGEncoder();

        public IconImage() { }

        internal ImageEncoder Encoder
        {
            get { return mEncoder; }
        }

        /// <summary>
        /// Fills the encoder from bitmap at 32 bits a pixel. The AND mask is set where bitmapMask
        /// is light or, without a mask, where a pixel is fully transparent or equals
        /// transparentColor; those pixels are cleared in the XOR bits too.
        /// </summary>
        public void Set(Bitmap bitmap, Bitmap bitmapMask, Color transparentColor)
        {
            int width = bitmap.Width;
            int height = bitmap.Height;
            int andStride = (width + 31) / 32 * 4;
            byte[] xor = new byte[width * 4 * height];
            byte[] and = new byte[andStride * height];
            for (int y = 0; y < height; y++)
            {
                // BMP rows are stored bottom up.
                int row = height - 1 - y;
                for (int x = 0; x < width; x++)
                {
                    Color pixel = bitmap.GetPixel(x, y);
                    bool transparent = bitmapMask != null
                        ? bitmapMask.GetPixel(x, y).GetBrightness() > 0.5f
                        : pixel.A == 0 || pixel.ToArgb() == transparentColor.ToArgb();
                    if (transparent)
                    {
                        and[row * andStride + x / 8] |= (byte)(0x80 >> (x % 8));
                        continue;
                    }
                    int i = (row * width + x) * 4;
                    xor[i] = pixel.B;
                    xor[i + 1] = pixel.G;
                    xor[i + 2] = pixel.R;
                    xor[i + 3] = pixel.A;
                }
            }
            BITMAPINFOHEADER header = new BITMAPINFOHEADER();
            header.biSize = 40;
            header.biWidth = width;
            header.biHeight = height * 2;
            header.biPlanes = 1;
            header.biBitCount = 32;
            header.biSizeImage = (uint)(xor.Length + and.Length);
            mEncoder.Header = header;
            mEncoder.Colors = new RGBQUAD[0];
            mEncoder.XOR = xor;
            mEncoder.AND = and;
        }
    }
}
