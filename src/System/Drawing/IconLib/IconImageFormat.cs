namespace System.Drawing.IconLib
{
    /// <summary>
    /// The format an icon image is stored in.
    /// </summary>
    public enum IconImageFormat
    {
        PNG
    }
}
