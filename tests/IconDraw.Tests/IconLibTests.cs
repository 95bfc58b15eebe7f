/*
 * Checks the icon library pieces. An image is set from a small sample bitmap, written by its PNG
 * encoder, read back and decoded through the encoder's Icon property. Read must reject sizes
 * outside the stream. Set must clear keyed pixels, or mask-light pixels when a mask is given.
 * Floyd–Steinberg dithering must spread a pixel's error to its neighbours and clamp. The ICONINFO
 * mask handle must sit at pointer alignment.
 */
using System;
using System.Drawing;
using System.Drawing.IconLib;
using System.Drawing.IconLib.BitmapEncoders;
using System.Drawing.IconLib.ColorProcessing;
using System.Drawing.IconLib.Exceptions;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

namespace IconDraw.Tests {
    public class IconLibTests {
        /// <summary>
        /// A 5 by 3 bitmap with four set pixels: opaque red, half-transparent blue, magenta and
        /// lime. Alpha, keying and position can each be checked against it; every other pixel is
        /// left as a new bitmap holds it.
        /// </summary>
        private static Bitmap Sample() {
            Bitmap bmp = new Bitmap(5, 3);
            bmp.SetPixel(0, 0, Color.Red);
            bmp.SetPixel(4, 0, Color.FromArgb(128, 0, 0, 255));
            bmp.SetPixel(2, 1, Color.Magenta);
            bmp.SetPixel(0, 2, Color.Lime);
            return bmp;
        }

        /// <summary>
        /// Sets the image from the sample with no mask and Color.Transparent as key, so only pixels
        /// of alpha 0 are masked, then writes the encoder into a fresh stream.
        /// </summary>
        private static MemoryStream Written(IconImage image) {
            image.Set(Sample(), null, Color.Transparent);
            MemoryStream stream = new MemoryStream();
            image.Encoder.Write(stream);
            return stream;
        }

        /// <summary>
        /// Builds a one-image BMP icon from the encoder's parts and converts it, so the assertions
        /// see the pixels as System.Drawing's Icon decodes them.
        /// </summary>
        private static Bitmap Decode(ImageEncoder encoder) {
            return encoder.Icon.ToBitmap();
        }

        [Fact]
        public void PngRoundTripKeepsThePixels() {
            IconImage image = new IconImage();
            MemoryStream stream = Written(image);
            // ImageSize must equal exactly the number of bytes Write produced.
            Assert.Equal(stream.Length, image.Encoder.ImageSize);
            Assert.Equal(IconImageFormat.PNG, image.Encoder.IconImageFormat);

            // Rewinds the stream so the second encoder reads from the first byte written.
            stream.Position = 0;
            PNGEncoder read = new PNGEncoder();
            // The whole stream length is passed as the resource size.
            read.Read(stream, (int)stream.Length);
            using (Bitmap bmp = Decode(read)) {
                Assert.Equal(new Size(5, 3), bmp.Size);
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(0, 2).ToArgb());
                Assert.Equal(Color.Magenta.ToArgb(), bmp.GetPixel(2, 1).ToArgb());
                // The half-transparent blue keeps alpha 128, so partial alpha must survive the
                // write and read.
                Assert.Equal(128, bmp.GetPixel(4, 0).A);
                // (1, 1) was never set, so Set masks it and it decodes with alpha 0.
                Assert.Equal(0, bmp.GetPixel(1, 1).A);
            }
        }

        [Fact]
        public void ReadRefusesASizeBeyondTheStreamOrBelowZero() {
            IconImage image = new IconImage();
            MemoryStream stream = Written(image);
            stream.Position = 0;
            // A size one byte past the stream, and a negative size, must both raise
            // InvalidMultiIconFileException.
            Assert.Throws<InvalidMultiIconFileException>(() => new PNGEncoder().Read(stream, (int)stream.Length + 1));
            Assert.Throws<InvalidMultiIconFileException>(() => new PNGEncoder().Read(stream, -1));
        }

        [Fact]
        public void SetMasksTheTransparentColourOrTheLightMaskPixels() {
            IconImage keyed = new IconImage();
            // Magenta as key: Set compares ToArgb values, so the magenta pixel at (2, 1) is masked
            // while red at (0, 0) stays.
            keyed.Set(Sample(), null, Color.Magenta);
            using (Bitmap bmp = Decode(keyed.Encoder)) {
                Assert.Equal(0, bmp.GetPixel(2, 1).A);
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
            }

            // The mask is black everywhere (brightness 0) except white at (0, 0). Only white's
            // brightness of 1 exceeds 0.5, so only that pixel is masked.
            Bitmap mask = new Bitmap(5, 3);
            using (Graphics g = Graphics.FromImage(mask)) {
                g.Clear(Color.Black);
            }
            mask.SetPixel(0, 0, Color.White);
            IconImage masked = new IconImage();
            masked.Set(Sample(), mask, Color.Transparent);
            using (Bitmap bmp = Decode(masked.Encoder)) {
                Assert.Equal(0, bmp.GetPixel(0, 0).A);
                // Magenta survives here because the key colour is ignored whenever a mask is
                // given.
                Assert.Equal(Color.Magenta.ToArgb(), bmp.GetPixel(2, 1).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(0, 2).ToArgb());
            }
        }

        [Fact]
        public unsafe void DitheringSpreadsTheErrorToTheFourNeighbours() {
            // Two rows of four 32-bit pixels, all grey 100; pixel (2, 0) is matched to black.
            byte[] pixels = new byte[2 * 16];
            for (int i = 0; i < pixels.Length; i++) {
                pixels[i] = 100;
            }
            fixed (byte* p = pixels) {
                // Arguments: pixel (2, 0), 32 bits a pixel, stride 16 bytes (4 pixels × 4), width
                // 4, height 2, chosen colour black.
                new FloydSteinbergDithering().Disperse(p, 2, 0, 32, 16, 4, 2, Color.Black);
            }
            // An error of 100: right 7/16 (43), below left 3/16 (18), below 5/16 (31), below
            // right 1/16 (6). The fourth byte of each pixel is left alone.
            Assert.Equal(new byte[] { 143, 143, 143, 100 }, Slice(pixels, 12));
            // Byte 16 + 4 is pixel (1, 1), below left of the source.
            Assert.Equal(new byte[] { 118, 118, 118, 100 }, Slice(pixels, 16 + 4));
            Assert.Equal(new byte[] { 131, 131, 131, 100 }, Slice(pixels, 16 + 8));
            Assert.Equal(new byte[] { 106, 106, 106, 100 }, Slice(pixels, 16 + 12));
            // Pixel (1, 0), left of the source, must get no share.
            Assert.Equal(new byte[] { 100, 100, 100, 100 }, Slice(pixels, 4));

            // 24 bits, column 1 of 2, matched to white: the error is negative and clamps at 0,
            // nothing lies to the right, and column 0 of the next row takes its share.
            byte[] rgb = { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10 };
            fixed (byte* p = rgb) {
                // Pixel (1, 0) at 24 bits, stride 6 (2 pixels × 3 bytes), width 2, height 2,
                // matched to white, so the error is 10 − 255 = −245.
                new FloydSteinbergDithering().Disperse(p, 1, 0, 24, 6, 2, 2, Color.White);
            }
            // The first six bytes, row 0 with the source itself, are unchanged. Both pixels of row
            // 1 would fall below zero and are clamped to 0.
            Assert.Equal(new byte[] { 10, 10, 10, 10, 10, 10, 0, 0, 0, 0, 0, 0 }, rgb);
        }

        [Fact]
        public void IconInfoHandlesSitAtTheirNaturalAlignment() {
            // Expects offset 12 with 4-byte pointers and 16 with 8-byte ones, where the handle is
            // padded up to an 8-byte boundary.
            Assert.Equal(IntPtr.Size == 8 ? 16 : 12, (int)Marshal.OffsetOf(typeof(ICONINFO), "hbmMask"));
        }

        /// <summary>
        /// Copies the four bytes of one 32-bit pixel from start; Array.Copy throws if fewer than
        /// four remain.
        /// </summary>
        private static byte[] Slice(byte[] bytes, int start) {
            byte[] slice = new byte[4];
            System.Array.Copy(bytes, start, slice, 0, 4);
            return slice;
        }
    }
}
