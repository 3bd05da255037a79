/*
 * Limits the Vault file picker to DWG files whose FileClassification is None. The constructor
 * narrows the server search to the DWG extension. IsVisible then adds the base workspace and
 * extension checks, followed by a classification test on files.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForAcadDWGFiles : SelectFileDialogFilter
    {
        public FilterForAcadDWGFiles(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            string[] extensions = { FileExtensions.DWG_EXT };
            // This must be assigned here, because the base MatchesExtension, reached through
            // IsEntityVisible, reads m_FileTypeFilter.
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            bool visible = false;
            if (IsEntityVisible(entity))
            {
                // Only file iterations reach the classification test. A folder that passed
                // IsEntityVisible stays visible.
                if (entity is FileIteration)
                {
                    visible = IsPureAcadDwgFile(entity as FileIteration);
                }
                else
                {
                    // not a file, so always visible
                    visible = true;
                }
            }
            return visible;
        }
    }
}
