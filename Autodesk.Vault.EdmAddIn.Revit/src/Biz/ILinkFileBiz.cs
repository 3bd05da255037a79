/*
 * Declares linking or importing a Vault file version into Revit, where LinkOption decides how the
 * file is brought into the model.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Connectivity.Services.Document;
using DataManagement.Common.Logging;

using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    public interface ILinkFileBiz
    {

        void LinkOrImportFile(FileVersion linkFileVesion, LinkOption linkOption);
    }
}
