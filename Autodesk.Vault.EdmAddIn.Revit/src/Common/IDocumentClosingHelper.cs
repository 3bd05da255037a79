/*
 * Declares the save-on-close flow. The RootDocumentInfo from CanSaveToVaultAsClosed, with its out
 * cancel flag, is the input to SaveToVaultAsClosed.
 */
using Autodesk.Revit.DB;
using Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    internal interface IDocumentClosingHelper
    {
        RootDocumentInfo CanSaveToVaultAsClosed(Document document, bool keepSlient, bool cancelable, out bool isCancel);
        bool SaveToVaultAsClosed(RootDocumentInfo rootDocumentInfo);
        void UndoCheckOutHostAndSomeLinks(File file);
    }
}
