using Connectivity.Services.BOM.Inventor;
using System;

namespace Connectivity.Services.BOM.Applications.Inventor
{
    /// <summary>
    /// Adds project file control and a BOM-aware open to the base application.
    /// </summary>
    public interface IInventor : IApplication, IDisposable
    {
        /// <summary>
        /// Gets/Sets the currently used project file.
        /// </summary>
        IDocument ProjectFile { get; set; }

        /// <summary>
        /// Hides the base OpenDocument to return the richer BOM document type.
        /// </summary>
        new IInventorBOMDocument OpenDocument(string fileLocation);
    }
}
