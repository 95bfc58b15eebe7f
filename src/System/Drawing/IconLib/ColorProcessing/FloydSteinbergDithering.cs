/*
 * Spreads one pixel's quantization error, in place, to its unvisited neighbours in a locked 16-,
 * 24- or 32-bit pixel buffer. Disperse reads the pixel at column x through GetRGB and subtracts
 * the chosen palette colour channel by channel. It then adds 7/16 of that error to the pixel on
 * the right, and 3/16, 5/16 and 1/16 to the pixels below-left, below and below-right, each clamped
 * by Limits. Because error moves only right and down, the caller must visit pixels in row-major
 * order for every pushed error to be used. Other bit depths match no case and change nothing.
 */
using System.Windows.Forms;

namespace System.Drawing.IconLib.ColorProcessing
{
	[Author("Doe, Jordan")]
	public class FloydSteinbergDithering : IDithering
	{
		/// <summary>
		/// Multiplied into every channel unpacked from a 16-bit sample before the error is added.
		/// </summary>
		private const float mOffset16 = 1.0240964f;

		public FloydSteinbergDithering()
		{
		}
		#region IDithering Members

		/// <summary>
		/// pixelSource must point at the first byte of row y: x selects a pixel inside the row, and
		/// adding stride reaches the same column one row down. The buffer must hold that next row
		/// whenever y + 1 &lt; height.
		/// </summary>
		public unsafe void Disperse(byte* pixelSource, int x, int y, byte bpp, int stride, int width, int height, Color colorEntry)
		{							
			byte r=0, g=0, b=0;
			uint argb = 0;
			
			GetRGB( pixelSource, bpp, x, ref r, ref g, ref b, ref argb );
			
			byte* pixel;
			int errorR, errorG, errorB;

			// Errors are signed: a source red of 200 against a palette red of 180 gives errorR =
			// 20, and one of 170 gives -10.
			errorR = r - colorEntry.R;
			errorG = g - colorEntry.G;
			errorB = b - colorEntry.B;

			switch (bpp)
			{
				case 16:
					// A 16-bit sample is a 5-5-5 word, and masking and shifting moves each field
					// to the top of a byte; 0x7FFF unpacks red as 0x7C00 >> 7 = 0xF8 before
					// scaling.
					if ((x + 1) < width)
					{
						var sample = (ushort*)((Int16*)pixelSource + (x + 1));
						r = (byte)(((*sample & 0x7c00) >> 7) * mOffset16);
						g = (byte)(((*sample & 0x03E0) >> 2) * mOffset16);
						b = (byte)(((*sample & 0x001F) << 3) * mOffset16);

						// The share uses an arithmetic right shift, which rounds toward negative
						// infinity: an error of -5 gives -35 >> 4 = -3, and 5 gives 35 >> 4 = 2.
						// Masking with 0xF8 keeps the five bits a field can hold, which the next
						// line shifts back into place.
						r = (byte)(Limits(r, (errorR * 0x7) >> 4) & 0xf8);
						g = (byte)(Limits(g, (errorG * 0x7) >> 4) & 0xf8);
						b = (byte)(Limits(b, (errorB * 0x7) >> 4) & 0xf8);

						*sample = (ushort)(r << 7 | g << 2 | b >> 3);

					}
					
					if ((y + 1) < height)
					{
						if ((x - 1) >= 0)
						{
							// Casting to byte* before adding stride makes stride a byte count, not
							// a count of 16-bit samples.
							var sample = (ushort*)((byte*)((Int16*)pixelSource + (x - 1)) + stride);
							r = (byte)(((*sample & 0x7c00) >> 7) * mOffset16);
							g = (byte)(((*sample & 0x03E0) >> 2) * mOffset16);
							b = (byte)(((*sample & 0x001F) << 3) * mOffset16);

							r = (byte)(Limits(r, (errorR * 0x3) >> 4) & 0xf8);
							g = (byte)(Limits(g, (errorG * 0x3) >> 4) & 0xf8);
							b = (byte)(Limits(b, (errorB * 0x3) >> 4) & 0xf8);

							*sample = (ushort)(r << 7 | g << 2 | b >> 3);

						}
						
						
						{
							// The pixel directly below needs no column check once y + 1 < height.
							var sample = (ushort*)((byte*)((Int16*)pixelSource + x) + stride);
							r = (byte)(((*sample & 0x7c00) >> 7) * mOffset16);
							g = (byte)(((*sample & 0x03E0) >> 2) * mOffset16);
							b = (byte)(((*sample & 0x001F) << 3) * mOffset16);

							r = (byte)(Limits(r, (errorR * 0x5) >> 4) & 0xf8);
							g = (byte)(Limits(g, (errorG * 0x5) >> 4) & 0xf8);
							b = (byte)(Limits(b, (errorB * 0x5) >> 4) & 0xf8);

							*sample = (ushort)(r << 7 | g << 2 | b >> 3);
						}

						if ((x + 1) < width)
						{
							var sample = (ushort*)((byte*)((Int16*)pixelSource + (x + 1)) + stride);
							r = (byte)(((*sample & 0x7c00) >> 7) * mOffset16);
							g = (byte)(((*sample & 0x03E0) >> 2) * mOffset16);
							b = (byte)(((*sample & 0x001F) << 3) * mOffset16);

							r = (byte)(Limits(r, (errorR * 0x1) >> 4) & 0xf8);
							g = (byte)(Limits(g, (errorG * 0x1) >> 4) & 0xf8);
							b = (byte)(Limits(b, (errorB * 0x1) >> 4) & 0xf8);

							*sample = (ushort)(r << 7 | g << 2 | b >> 3);
						}
					}
					break;
				case 24:
				
					// A 24-bit pixel is three bytes stored blue, green, red, so the writes follow
					// that order with errorB first.
					if ((x + 1) < width)
					{
						// error palette_index * 7 / 16
						pixel = pixelSource + (x + 1) * 3;
						
						*pixel = Limits(*pixel, (errorB * 0x7) >> 4);
						
						pixel++;
						*pixel = Limits(*pixel, (errorG * 0x7) >> 4);

						pixel++;
						*pixel = Limits(*pixel, (errorR * 0x7) >> 4);
					}
					
					if ((y + 1) < height)
					{
						if ((x - 1) >= 0)
						{
							// error palette_index * 3 / 16
							pixel = (pixelSource + ((x - 1) * 3)) + stride;
						
							*pixel = Limits(*pixel, (errorB * 0x3) >> 4);
						
							pixel++;
							*pixel = Limits(*pixel, (errorG * 0x3) >> 4);

							pixel++;
							*pixel = Limits(*pixel, (errorR * 0x3) >> 4);
						}
						
						// error palette_index * 5 / 16
						pixel = pixelSource + x * 3 + stride;
						
						*pixel = Limits(*pixel, (errorB * 0x5) >> 4);
						
						pixel++;
						*pixel = Limits(*pixel, (errorG * 0x5) >> 4);

						pixel++;
						*pixel = Limits(*pixel, (errorR * 0x5) >> 4);

						if ((x + 1) < width)
						{
							// error palette_index * 1 / 16
							pixel = (pixelSource + (x + 1) * 3) + stride;
							*pixel = Limits(*pixel, (errorB * 0x1) >> 4);
						
							pixel++;
							*pixel = Limits(*pixel, (errorG * 0x1) >> 4);

							pixel++;
							*pixel = Limits(*pixel, (errorR * 0x1) >> 4);
						}
					}
					break;
				case 32:
					// 32-bit pixels use the same byte order; only the first three bytes of each
					// four change, leaving the fourth as it was.
					if ((x + 1) < width)
					{
						// error palette_index * 7 / 16
						pixel = ((byte*)((Int32*)pixelSource + (x + 1)));
						
						*pixel = Limits(*pixel, (errorB * 0x7) >> 4);
						
						pixel++;
						*pixel = Limits(*pixel, (errorG * 0x7) >> 4);

						pixel++;
						*pixel = Limits(*pixel, (errorR * 0x7) >> 4);
					}
					
					if ((y + 1) < height)
					{
						if ((x - 1) >= 0)
						{
							// error palette_index * 3 / 16
							pixel = ((byte*)((Int32*)pixelSource + (x - 1))) + stride;
						
							*pixel = Limits(*pixel, (errorB * 0x3) >> 4);
						
							pixel++;
							*pixel = Limits(*pixel, (errorG * 0x3) >> 4);

							pixel++;
							*pixel = Limits(*pixel, (errorR * 0x3) >> 4);
						}
						
						// error palette_index * 5 / 16
						pixel = ((byte*)((Int32*)pixelSource + x) + stride);
						
						*pixel = Limits(*pixel, (errorB * 0x5) >> 4);
						
						pixel++;
						*pixel = Limits(*pixel, (errorG * 0x5) >> 4);

						pixel++;
						*pixel = Limits(*pixel, (errorR * 0x5) >> 4);

						if ((x + 1) < width)
						{
							// error palette_index * 1 / 16
							pixel = ((byte*)((Int32*)pixelSource + (x + 1))) + stride;
							*pixel = Limits(*pixel, (errorB * 0x1) >> 4);
						
							pixel++;
							*pixel = Limits(*pixel, (errorG * 0x1) >> 4);
							
							pixel++;
							*pixel = Limits(*pixel, (errorR * 0x1) >> 4);
						}
					}
					break;
			}
		}

		#endregion

		/// <summary>
		/// Clamps a + b to 0–255 so a pushed error cannot wrap a byte: 250 + 10 gives 255 and 3 −
		/// 10 gives 0.
		/// </summary>
		private byte Limits(Int32 a, Int32 b)
		{
			if ((a + b) >= 0)
			{
				if ((a + b) <= 255)
				{
					return (byte)(a + b);
				}
				return (byte)255;
			}
			return 0;
		}

		/// <summary>
		/// Splits the pixel at column x of the row at firstStridePixel into channels and also
		/// returns a packed value: the raw word for 16 bpp, red in bits 16–23 down to blue in bits
		/// 0–7 for 24 bpp, and the whole four bytes for 32 bpp.
		/// </summary>
		private unsafe void GetRGB( byte* firstStridePixel, byte bpp, int x,
			ref byte r, ref byte g, ref byte b, ref uint ARGBColor)
		{
			byte* sample;
			switch (bpp)
			{
				case 16:
					sample = (byte*)((short*)firstStridePixel + x);
					// Byte 1 holds red in bits 2–6 and the top two green bits in bits 0–1; byte 0
					// holds the low three green bits in bits 5–7 and blue in bits 0–4.
					r = (byte)((((byte*)sample)[1] & 0x7c) << 1);
					g = (byte)((((byte*)sample)[1] & 0x03) << 6 | ((((byte*)sample)[0] & 0xe0) >> 2));
					b = (byte)((((byte*)sample)[0] & 0x1f) << 3);
					ARGBColor = (uint)(((byte*)sample)[1] << 8 | ((byte*)sample)[0]); 

					break;
				case 24:	
					sample = firstStridePixel + (x * 3);
					r = ((byte*)sample)[2];
					g = ((byte*)sample)[1];
					b = ((byte*)sample)[0];
					ARGBColor = (uint)(r << 16 | g << 8 | b);
					break;
				case 32:
					sample = (byte*)((int*)firstStridePixel + x);
					r = ((byte*)sample)[2];
					g = ((byte*)sample)[1];
					b = ((byte*)sample)[0];
					ARGBColor = (uint)(*((int*)sample));
					break;
			}
		}
	}
}
