/*
 * Revit command that resolves the add-file business service and asks it to add files to the vault.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Biz;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands
{
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    class AddFilesToVault : VaultCommand
    {
        public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var addFileBiz = ClassFactory.Resolve<IAddFileBiz>();

            addFileBiz.AddFiles();

            // Success is reported whatever AddFiles did, because the service returns no result
            // here.
            return Result.Succeeded;
        }
    }
}
