/*
 * Declares sending a local file into a vault folder with its dependencies, DWF option and
 * comments. It returns a File and takes a cancel-check callback.
 */
using System;
using System.Collections.Generic;

using Connectivity.Services.Document;

using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public interface IFileSendorManager
    {
        File SendFile(Folder vaultFolder, string localFilePath, List<FileVersion.Dependency> dependencies, DwfGenerateOption dwfGenerateOption, string checkOutComments, string checkInComments, Func<bool> checkForCancelOperation);
    }
}
