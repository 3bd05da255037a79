/*
 * Repoints the external references of an AutoCAD drawing. It reads the drawing's dependencies
 * through ACADUtility, gives each one the new path of the model reference with the same RefId, and
 * passes them all to ACADUtility.FixPath for the source file. Matched references are marked as
 * succeeded only when FixPath returns true, and the source file's creation time is put back
 * afterwards. The work is skipped unless some unprocessed reference carries the AutoCAD source tag
 * or has no tag at all.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces.ExtensionHandlers;
using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;
using DWGDBXEngineWrapper;

namespace Autodesk.DataManagement.Client.ExtensionHandler.Acad
{
    public class FileReferenceProvider : IFileReferencesProvider, IExtensionHandlerProvider
    {
        private const string ACADSourceTag = "AutoCAD";

        /// <summary>
        /// Runs once before the type is first used, so ACADUtility.HostApp is called before any
        /// other ACADUtility call made here.
        /// </summary>
        static FileReferenceProvider()
        {
            ACADUtility.HostApp();
        }

        public void UpdateReferences(UpdateFileReferencesModel model)
        {
            if (model.GetUnprocessedReferences().Count() == 0)
            {
                return;
            }

            // Proceeds when at least one reference is tagged AutoCAD, in any case, or has a null
            // or empty tag. References tagged only with another handler's tag are left untouched.
            if (!model.GetUnprocessedReferences().Any(x => string.Equals(x.SourceTag, ACADSourceTag, StringComparison.OrdinalIgnoreCase)))
            {
                if (!model.GetUnprocessedReferences().Any(x => string.IsNullOrEmpty(x.SourceTag)))
                {
                    return;
                }
            }

            try
            {
                string parentPath = model.SourceFile.FullPath;
                DependentFile parentReferences = new DependentFile(model.SourceFile.FullPath, model.SourceFile.FullPath);
                var childrenReferences = GetChildren(parentPath);
                // GetChildren returns null for a password-protected drawing, in which case no
                // reference gets a result.
                if (childrenReferences != null)
                {
                    List<DependentFile> dependentFiles = new List<DependentFile>();
                    List<FileReference> unProcessedReferences = new List<FileReference>();
                    foreach (var childRef in childrenReferences)
                    {
                        // Dependencies are matched to model references by their numeric ID turned
                        // into a string; for example, ID 5 looks up RefId "5".
                        var reference = model.GetReference(childRef.GetRefId().ToString());
                        string destinationPath = reference?.Path.FullPath;
                        // A dependency with no matching reference still goes to FixPath, with an
                        // empty destination path. Only the matched references are later marked.
                        childRef.SetDestinationPath(destinationPath == null ? string.Empty : destinationPath);
                        dependentFiles.Add(childRef);
                        if (reference != null)
                        {
                            unProcessedReferences.Add(reference);
                        }

                    }

                    if (dependentFiles.Count > 0)
                    {
                        string sourcePath = parentReferences.GetSourcePath();
                        DateTime mainDWGStoredCreatedTime = File.GetCreationTime(sourcePath);
                        // When FixPath returns false, nothing is marked and the references stay
                        // unprocessed.
                        if (ACADUtility.FixPath(parentReferences, dependentFiles.ToArray()))
                        {
                            // Restore the main DWG creation time to avoid file copy optimization in Web batch process
                            DateTime mainDWGNewCreatedTime = File.GetCreationTime(sourcePath);
                            if (mainDWGStoredCreatedTime != mainDWGNewCreatedTime)
                            {
                                File.SetCreationTime(sourcePath, mainDWGStoredCreatedTime);
                            }

                            foreach (FileReference reference in unProcessedReferences)
                            {
                                model.SetUpdateReferenceResult(reference.RefId, FileReferenceUpdateStatus.UpdateStatus.SUCCEEDED, string.Empty);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                // Only AutoCAD-tagged references are marked as failed here, so untagged references
                // that let the method run stay unprocessed.
                foreach (var reference in model.GetUnprocessedReferences()
                    .Where(reference => string.Equals(reference.SourceTag, ACADSourceTag, StringComparison.OrdinalIgnoreCase)))
                {
                    model.SetUpdateReferenceResult(reference.RefId, FileReferenceUpdateStatus.UpdateStatus.FAILED, e.ToString());
                }
            }
        }

        internal static IEnumerable<DependentFile> GetChildren(string parentPath)
        {
            if (ACADUtility.IsPasswordProtected(parentPath))
            {
                return null;
            }

            // The InterfaceException instance is passed to GetDependencies and is not read
            // afterwards.
            var interfaceExp = new InterfaceException();
            //Get root dependent files
            return ACADUtility.GetDependencies(parentPath, interfaceExp);
        }
    }
}
