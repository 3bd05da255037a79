using Autodesk.Revit.DB;
using Connectivity.Services.Document;
using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using DataManagement.Common.Logging;
using VDF = Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Utils;

namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    /// <summary>
    /// Handles checking out a model's server file when the document changes.
    /// </summary>
    public interface IDocumentChangedHelper
    {
        /// <summary>
        /// Determines whether this instance [can check out document file] the specified document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="file">The file.</param>
        /// <returns>Boolean.</returns>
        bool CanCheckOutDocumentFile(Document document, out File file);
        /// <summary>
        /// Checks the out document file.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="file">The file.</param>
        void CheckOutDocumentFile(Document document, File file);

        /// <summary>
        /// Determines whether this instance can checkout file the specified file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="localFilePath">The local file path.</param>
        /// <param name="isSlientCheck">If true, will check most logic, but won't check If the File has a NewerFileExists.  This is what is used to determine if we should do the workflow for a newer version.</param>
        /// <returns>Boolean.</returns>
        bool CanCheckOutFile(File file, bool isSlientCheck, string localFilePath);
        /// <summary>
        /// Checks the out file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="checkoutPath">The checkout path.</param>
        void CheckOutFile(File file, string checkoutPath);
    }
}
