/*
 * Shows IDW files and DWG files whose FileClassification is not None. The constructor keeps one
 * FileType per extension and builds the server search from their union. IsVisible then matches
 * names with those two fields after the bare workspace test instead of going through
 * IsEntityVisible. Folders inside the workspace stay visible, and anything outside it is hidden.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Addin.Framework.Currency;
using Autodesk.DataManagement.Addin.Framework.Utilities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;
using System.Linq;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForInventorDrawings : SelectFileDialogFilter
    {
        /// <summary>
        /// These are name matchers for the two drawing kinds. IsVisible tests IDW first and tests
        /// DWG only when IDW fails.
        /// </summary>
        private FileType m_idwFilter;
        private FileType m_dwgFilter;

        public FilterForInventorDrawings(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            string[] extensions1 = { FileExtensions.IDW_EXT };
            m_idwFilter = new FileType(String.Empty, extensions1);
            string[] extensions2 = { FileExtensions.DWG_EXT };
            m_dwgFilter = new FileType(String.Empty, extensions2);
            // This catch-all is stored only in m_FileTypeFilter. This IsVisible never reads it, so
            // it matters only to base members that call MatchesExtension.
            string[] extensions = { "*.*" }; // show all those with extensions, then later filter only *.idw and *.dwg as required
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            // Union yields distinct entries in first-seen order, so the search becomes the IDW
            // constant OR the DWG constant.
            SetFileTypeSearchCondition(extensions1.Union(extensions2));
        }
    
        public override bool IsVisible(IEntity entity)
        {
            bool visible = false;
            bool isIdw = false, isDwg = false;
            if (IsEntityInProjectWorkspace(entity))
            {
                if (entity is FileIteration)
                {
                    isIdw = m_idwFilter.Matches(entity.EntityName);
                    if (!isIdw)
                    {
                        isDwg = m_dwgFilter.Matches(entity.EntityName);
                        if (isDwg)
                        {
                            // A DWG is shown only when its classification is not None. This is the
                            // opposite of FilterForAcadDWGFiles, so the two filters split DWG
                            // files between them.
                            visible = !IsPureAcadDwgFile(entity as FileIteration);
                        }
                        else
                        {
                            // isDwg is false on this branch, so a file matching neither extension
                            // is hidden.
                            visible = isDwg;
                        }
                    }
                    else
                    {
                        visible = isIdw;
                    }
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
