using System;

namespace Connectivity.Services.BOM.Applications
{
    /// <summary>
    /// Manages the lifetime of a BOM application
    /// </summary>
    public interface IApplication : IDisposable
    {
        /// <summary>
        /// Retrieves the name of the application. Never returns nulls
        /// or empty string
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Determines whether the application is installed in the system or
        /// not, in which an error will be thrown.
        /// </summary>
        bool IsInstalled { get; }

        /// <summary>
        /// Opens a document with the application and returns a wrapper
        /// to access the API
        /// </summary>
        /// <param name="fileLocation"></param>
        /// <returns></returns>
        IDocument OpenDocument(string fileLocation);

        /// <summary>
        /// Determines whether the specified file is supported by the Application.
        /// Check is done strictly by extensions only.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        bool IsSupportedFile(string file);
    }
}
