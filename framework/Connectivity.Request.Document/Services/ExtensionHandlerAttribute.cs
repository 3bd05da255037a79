using System;
using Connectivity.Request.Document.Currency.ExtensionHandler;

namespace Connectivity.Request.Document.Services
{
    /// <summary>
    /// Registers a request handler for the file extensions it lists (without the dot) and, where
    /// several handlers share an extension, for one file owner.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class ExtensionHandlerAttribute : Attribute
    {
        public ExtensionHandlerAttribute(params string[] extensions)
        {
            Extensions = extensions ?? new string[0];
        }

        public string[] Extensions { get; private set; }

        public FileOwner FileOwner { get; set; }
    }
}
