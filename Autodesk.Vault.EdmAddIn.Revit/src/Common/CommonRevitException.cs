/*
 * Defines an exception type derived from RevitException whose three constructors forward their
 * message and inner exception unchanged to the base.
 */
using System;

namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    public class CommonRevitException : RevitException
    {
        public CommonRevitException() : base() { }
        public CommonRevitException(string message) : base(message) { }
        public CommonRevitException(string message, Exception innerException) : base(message, innerException) { }
    }
}
