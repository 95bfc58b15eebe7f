using System;

namespace System.Drawing.IconLib.Exceptions
{
    /// <summary>
    /// Exception thrown when a wrong format is selected when
    /// adding a new image to an icon.
    /// </summary>
    [Author("Doe, Jane")]
    public class InvalidIconFormatSelectionException : Exception
    {
        
        /// <summary>
        /// Creates a new Exception.
        /// </summary>
        public InvalidIconFormatSelectionException() : base("Invalid IconImageFormat selection") { }

    } //end class InvalidIconFormatSelectionException
} //end namespace
