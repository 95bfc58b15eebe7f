namespace System.Drawing.IconLib.ColorProcessing
{
    /// <summary>
    /// Spreads the error between a pixel and the palette colour chosen for it to the pixels
    /// around it.
    /// </summary>
    public interface IDithering
    {
        unsafe void Disperse(byte* pixelSource, int x, int y, byte bpp, int stride, int width, int height, Color colorEntry);
    }
}
