using System;

namespace System.Drawing.IconLib.Exceptions
{
    /// <summary>
    /// Exception thrown when a file doesn´t match the
    /// windows icon structure
    /// </summary>
    [Author("Doe, Jane")]
    public class InvalidMultiIconFileException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public InvalidMultiIconFileException() : base("Invalid icon file. Signature does not match") { }

    } //end class InvalidMultiIconFileException
} //end namespace
