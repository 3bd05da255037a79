/*
 * Declares an Exception subclass whose three constructors pass the message and inner exception
 * straight to the base class.
 */
using System;

namespace Autodesk.Vault.EdmAddIn.Revit
{
    public class RevitException : Exception
    {
        public RevitException() : base() { }
        public RevitException(string message) : base(message) { }
        public RevitException(string message, Exception innerException) : base(message, innerException) { }
    }
}
