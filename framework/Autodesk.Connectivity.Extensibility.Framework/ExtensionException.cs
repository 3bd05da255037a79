using System;

namespace Autodesk.Connectivity.Extensibility.Framework
{
    /// <summary>An extension that could not be loaded: its file and the failure.</summary>
    public class ExtensionException : Exception
    {
        public ExtensionException(string extensionFile, Exception innerException)
            : base(string.Format("The extension {0} could not be loaded: {1}", extensionFile, innerException.Message), innerException)
        {
            ExtensionFile = extensionFile;
        }

        public string ExtensionFile { get; private set; }
    }
}
