/*
 * Limits the Vault file picker to four extensions. PRT_EXT is also used by FilterForNXFiles and
 * ASM_EXT by FilterForSolidEdgeFiles, so those files pass more than one filter. Visibility is the
 * base workspace and extension test.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForSolidWorksFiles : SelectFileDialogFilter
    {
        public FilterForSolidWorksFiles(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            // This list drives both the search and the name match.
            string[] extensions = { FileExtensions.PRT_EXT, FileExtensions.SLDPRT_EXT, FileExtensions.ASM_EXT, FileExtensions.SLDASM_EXT };
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
