/*
 * Defines the open modes and the workshare categories of an opened file, and declares opening a
 * Vault file version with Revit open options.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Connectivity.Services.Document;
using System.CodeDom;
using System.Security.Cryptography;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using DataManagement.Common.Logging;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    public enum OpenActions
    {
        Default = 0,
        ReadOnly = 1,
        NoAutoJoinElements = 2
    }
    /// <summary>
    /// Members start at 1, so a zero-initialized field of this type holds a value that matches no
    /// named member.
    /// </summary>
    public enum OpenedFileType
    {
        Unknown = 1,
        NonWorkshared = 2,
        WorksharedRevitServer = 3,
        WorksharedSharedPath = 4
    }
    public interface IOpenFileBiz
    {


        /// <summary>
        /// Open a file which is already opened by Revit.
        /// </summary>
        void OpenFile(FileVersion fileVersion, OpenOption openOption);

    }
}
