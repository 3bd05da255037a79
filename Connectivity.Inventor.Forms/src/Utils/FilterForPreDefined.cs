/*
 * Builds a file-picker filter from the wildcard extensions written in the filter's display name.
 * The constructor parses that name with ExtractExtensions, stores the result in m_FileTypeFilter
 * and sends it as the search condition. IsVisible then applies the base workspace and extension
 * checks.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Connectivity.Request.Foundation.Currency;
using IEntity = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForPreDefined : SelectFileDialogFilter
    {
        readonly string ALL_FILE_FILTER = "*.*";
        /// <summary>
        /// Each character here is a separate separator: parenthesis, semicolon, space and comma.
        /// </summary>
        readonly string FILTER_SEPARATORS = "(;) ,";
        readonly string EXTENSION_IDENTIFIER = "*.";

        public FilterForPreDefined(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            // The explicit cast throws if fileFilter is not a SelectEntitySettings.EntityFilter.
            // If no extension is found, m_FileTypeFilter gets an empty list and
            // SetFileTypeSearchCondition leaves the search untouched.
            List<string> extensions = ExtractExtensions(((SelectEntitySettings.EntityFilter)fileFilter).DisplayName);
            m_FileTypeFilter = new FileType(String.Empty, extensions.ToArray());
            SetFileTypeSearchCondition(extensions);
        }

        private List<string> ExtractExtensions(string preDefinedFilter)
        {
            List<string> fileExtensions = new List<string>();
            // Splitting on spaces too means a label word becomes its own token and is then
            // rejected for lacking "*.".
            string[] exts = preDefinedFilter.Split(FILTER_SEPARATORS.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string ext in exts)
            {
                ext.Trim(); // not used; no effect
                // For example, "Parts (*.ipt;*.iam)" splits into Parts, *.ipt and *.iam, which
                // yields ipt and iam. A "*.*" token is skipped, and the comparisons are
                // case-sensitive.
                if ((ext.Equals(ALL_FILE_FILTER) == false) && ext.Contains(EXTENSION_IDENTIFIER))
                {
                    // The first dot decides, so "*.a.b" keeps "a.b". A bare "*." gives an empty
                    // string, which is dropped. Results carry no leading dot.
                    int charIndex = ext.IndexOf('.');
                    string extWithoutList = ext.Substring(charIndex + 1);
                    if (!String.IsNullOrEmpty(extWithoutList))
                    {
                        fileExtensions.Add(extWithoutList);
                    }
                }
            }
            return fileExtensions;
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
