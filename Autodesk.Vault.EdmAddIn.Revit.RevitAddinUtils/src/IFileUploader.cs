/*
 * Declares uploading a FileReferenceTree to the vault and returning a File. Progress is reported
 * through a callback taking an int and a string.
 */
using System;

using Connectivity.Services.Document;

using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public interface IFileUploader
    {
        File UploadFile(FileReferenceTree fileTree, bool keepNonWorksharedRootFileCheckOut, string tempFolderPathForRS, string checkOutComments, string checkInComments,  VizOptions vizOptions, Action<int,string> updateProgressBarStatus, bool keepDWFLinksCheckedOut);
    }
}
