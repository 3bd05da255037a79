using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.Vault.EdmAddIn.Revit.Utils
{
    /// <summary>
    /// The search of the add-in's file pickers: the latest files of the vault whose names hold
    /// the typed text, limited to the supported extensions (all files when none are given).
    /// </summary>
    class SelectFileSearchUtils
    {
        private readonly List<string> _supportExts;

        public SelectFileSearchUtils(List<string> supportExts)
        {
            _supportExts = supportExts;
        }

        public IEnumerable<IEntity> DoSearchHandler(string text)
        {
            var connection = VaultConnectionMgr.Instance.VaultConnection;
            var documents = connection.WebServiceManager.DocumentService;
            var root = documents.GetFolderRoot();
            var folders = new[] { root }.Concat(documents.GetFoldersByParentId(root.Id, true) ?? new Autodesk.Connectivity.WebServices.Folder[0]);
            return folders.SelectMany(f => documents.GetLatestFilesByFolderId(f.Id, false) ?? new Autodesk.Connectivity.WebServices.File[0])
                .Where(f => f.Name.IndexOf(text ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0
                    && (_supportExts == null || _supportExts.Contains(Path.GetExtension(f.Name), StringComparer.OrdinalIgnoreCase)))
                .Select(f => new FileIteration(connection, f)).ToList();
        }
    }
}
