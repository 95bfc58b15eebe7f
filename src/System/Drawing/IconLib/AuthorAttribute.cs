/*
 * Attribute allowed several times on classes, structs, enums and interfaces; the constructor does
 * not store the name passed to it.
 */
using System;

namespace System.Drawing.IconLib {
    [AttributeUsage(AttributeTargets.Class 
        | AttributeTargets.Struct 
        | AttributeTargets.Enum 
        | AttributeTargets.Interface , AllowMultiple = true)]
    [Author("Doe, John")]
    class AuthorAttribute : Attribute {
        public AuthorAttribute(string authorName) {
        }
    }
}
