/*
 * Gathers and rewrites the file references of Revit project and family files.
 * GetFirstLevelFileReferences starts from the links returned by the injected link service and
 * appends extra files found on disk next to the source or its IFC links. UpdateFileReferences
 * hands resolved references back to the same service, minus any flagged as work-shared. All file
 * checks go through the injected file system, and all Revit-specific tests go through the injected
 * application wrapper.
 */
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitFileReferenceHandler.Impl
{
    [ActiveClass(typeof(IFileReferenceHandler))]
    public class RevitFileReferenceHandler : IFileReferenceHandler
    {
        private IRevitDynamo _revitDynamo;
        private IFileSystem _fileSystem;
        private IRevitApplication _revitApplication;
        private IVaultMapping _vaultMapping;

        public RevitFileReferenceHandler(IRevitDynamo revitDynamo,
            IFileSystem fileSystem,
            IRevitApplication revitApplication,
            IVaultMapping vaultMapping)
        {
            _revitDynamo = revitDynamo;
            _fileSystem = fileSystem;
            _revitApplication = revitApplication;
            _vaultMapping = vaultMapping;
        }

        public string GetName()
        {
            return "Revit";
        }

        public string[] GetSupportFileExts()
        {
            // Extensions are given without a leading dot.
            return new[] { "rvt", "rfa" };
        }

        public List<FileReference> GetFirstLevelFileReferences(string sourceFilePath)
        {
            var references = _revitDynamo.GetExistingLinks(sourceFilePath);

            // Family files get a same-named .txt side file added, while other files get extra
            // references derived from their IFC links.
            if (_revitApplication.IsRFAFile(sourceFilePath))
            {
                //// add the child family's parameter value refed txt file as reference as caching source file do not have this information
                var familyParameterValueFile = _fileSystem.ChangeFileExtension(sourceFilePath, "txt");

                //if txt file exist then add txt file as file reference
                if (_fileSystem.FileExists(familyParameterValueFile))
                {
                    // ReferenceId and FilePath are both the full path of the .txt file, so it is
                    // added only when it exists on disk.
                    var fileParamFileRef = new FileReference(-1, -1, false, true)
                    {
                        ReferenceId = familyParameterValueFile,
                        FilePath = familyParameterValueFile
                    };
                    references.Add(fileParamFileRef);
                }
            }
            else
            {
                // Loops over a copy because IFC references are appended to references inside the
                // loop. Adding to a list while enumerating it would throw
                // InvalidOperationException, and the copy also keeps the new entries from being
                // examined again.
                foreach (var reference in new List<FileReference>(references))
                {
                    if (_revitApplication.IsIFCLink(reference.FilePath))
                    {
                        var ifcLink = _revitApplication.GetIFCFilePathFromLink(reference.FilePath);
                        if (_fileSystem.FileExists(ifcLink))
                        {
                            var ifcLinkRef = new FileReference(-1, -1, false, false)
                            {
                                FilePath = ifcLink,
                                ReferenceId = ifcLink
                            };
                            references.Add(ifcLinkRef);
                        }

                        // This path is checked separately from the one above, so an IFC link can
                        // add none, one or both files.
                        var ifcSpLink = _revitApplication.GetIFCSpFilePathFromLink(reference.FilePath);
                        if (_fileSystem.FileExists(ifcSpLink))
                        {
                            var ifcLinkRef = new FileReference(-1, -1, false, false)
                            {
                                FilePath = ifcSpLink,
                                ReferenceId = ifcSpLink
                            };
                            references.Add(ifcLinkRef);
                        }
                    }
                }
            }
            return references;
        }

        public bool UpdateFileReferences(string sourceFilePath,
            List<FileReference> resolvedFileReferences)
        {
            // A reference is kept unless ReferenceData holds an IsWorkShared value that converts
            // to true. Null data or a missing key keeps it. For example, "True" drops it and
            // "False" keeps it, while a string such as "yes" makes Convert.ToBoolean throw
            // FormatException.
            var filteredRefs = resolvedFileReferences
                .Where(reference => reference.ReferenceData == null || !reference.ReferenceData.ContainsKey("IsWorkShared") || !Convert.ToBoolean(reference.ReferenceData["IsWorkShared"]))
                .ToList();

            // If nothing is left after filtering, including an empty input list, this returns true
            // without calling UpdateLinks.
            return filteredRefs.Count <= 0 || _revitDynamo.UpdateLinks(sourceFilePath, filteredRefs);
        }
    }
}
