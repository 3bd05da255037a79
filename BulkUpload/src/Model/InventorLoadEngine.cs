/*
 * Sorts Inventor files by extension and gives each accepted file an InventorDependencyData entry
 * in the DataCenter. Scan then opens the file with the Apprentice server and reads its reference
 * list. It records each reference as an InventorDependency in that data and in
 * DataCenter.FileToParentFiles, and passes every child that exists on disk to
 * LoadEngines.Instance.FileScan. Redirect reopens a file and points its references at the
 * children's current FullPath, then saves it. Open starts one shared Apprentice component on first
 * use, and Release closes it so a later Open starts a new one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BulkUpload.Model
{
    /// <summary>
    /// Takes the Inventor part, assembly, drawing and presentation files and scans their references
    /// with the Apprentice server: each reference becomes an InventorDependency of the file, and a
    /// referenced file is added to the scan.
    /// </summary>
    public class InventorLoadEngine : LoadEngine
    {
        /// <summary>
        /// Null until the first Open. Release sets it back to null.
        /// </summary>
        private Inventor.ApprenticeServerComponent m_apprentice;

        private static SourceFile.DocumentType TypeOf(string extension)
        {
            // The match ignores case, so ".IAM" also gives an assembly. Any other extension gives
            // EnumTypeUnknown, which AcceptFile uses to skip the file.
            switch (extension.ToLowerInvariant())
            {
                case ".ipt":
                    return SourceFile.DocumentType.EnumTypeInventorPart;
                case ".iam":
                    return SourceFile.DocumentType.EnumTypeInventorAssembly;
                case ".idw":
                    return SourceFile.DocumentType.EnumTypeInventorDrawing;
                case ".ipn":
                    return SourceFile.DocumentType.EnumTypeInventorPresentation;
                default:
                    return SourceFile.DocumentType.EnumTypeUnknown;
            }
        }

        public override void PreScan()
        {
        }

        public override void AcceptFile(SourceFile file)
        {
            SourceFile.DocumentType type = TypeOf(Path.GetExtension(file.FullPath));
            // A skipped file keeps its type, gets no engine registration and gets no dependency
            // data.
            if (type == SourceFile.DocumentType.EnumTypeUnknown)
                return;
            file.Type = type;
            DataCenter.GetLoadEngineTypes(file).Add(GetType());
            CreateCADDependencyData(file);
        }

        public override void CreateCADDependencyData(SourceFile file)
        {
            // The ContainsKey check and the Add happen under one lock, so two callers holding this
            // lock cannot both add the same file.
            lock (DataCenter.CADDependentFilesToDependencyData.SyncRoot)
            {
                if (!DataCenter.CADDependentFilesToDependencyData.ContainsKey(file))
                    DataCenter.CADDependentFilesToDependencyData.Add(file, new InventorDependencyData());
            }
        }

        public override void Scan(SourceFile file)
        {
            if (file.IsScanned)
                return;
            LoadEngines.InitCADFileToScan(file);
            if (!CheckFileAvailableBeforeScan(file))
                return;
            ScanMemoryMonitor();

            CADDependencyData data = DataCenter.GetDependencyData(file);
            object indices, oldPaths, currentPaths;
            try
            {
                Inventor.ApprenticeServerDocument document = Open(file.FullPath);
                string revisionId, lastSavedLocation;
                document._GetReferenceInfo(out revisionId, out lastSavedLocation, out indices, out oldPaths, out currentPaths);
                file.RevisionId = revisionId;
            }
            catch (Exception ex)
            {
                BApp.BApplication.Instance.LogFile.Log("Inventor file full path:" + file.FullPath, ex);
                SetFileScanStatus(file, CADDependencyData.ScanStatusType.enumFailedToOpen);
                return;
            }

            // The reference info comes back as plain objects. Any value that is not an array of
            // the expected type becomes an empty array, and an empty current-path array means no
            // references are processed.
            int[] indexArray = indices as int[] ?? new int[0];
            string[] oldArray = oldPaths as string[] ?? new string[0];
            string[] currentArray = currentPaths as string[] ?? new string[0];
            // CancelSignal is checked before each reference. A cancel ends the loop early, but the
            // scan status is still updated below.
            for (int i = 0; i < currentArray.Length && !CancelSignal; i++)
            {
                bool found = false;
                // A reference with an empty current path is resolved through its recorded old path
                // instead.
                string childPath = string.IsNullOrEmpty(currentArray[i]) ? oldArray[i] : currentArray[i];
                SourceFile child = AddFileFoundByScan(childPath, file, ref found);
                bool exists = System.IO.File.Exists(childPath);
                // Both path arguments take the old path when one exists. If the indices array is
                // shorter, the position becomes the index: i = 2 with two indices gives index 2.
                InventorDependency dependency = new InventorDependency(child, i < oldArray.Length ? oldArray[i] : childPath, i < oldArray.Length ? oldArray[i] : childPath,
                    Path.GetFileName(childPath),
                    exists ? InventorDependency.DependencyStatus.enumUpToDateReference : InventorDependency.DependencyStatus.enumMissingReference,
                    i < indexArray.Length ? indexArray[i] : i, InventorDependency.DependencyType.enumLocal, string.Empty, InventorDependency.LinkageType.Regular);
                data.Dependencies.AddDependency(file, dependency);

                // Besides the file's own graph, the shared child-to-parents map is updated, with
                // no duplicate parent. ClearDependencies later trims this map.
                List<SourceFile> parents;
                if (!DataCenter.FileToParentFiles.TryGetValue(child, out parents))
                    DataCenter.FileToParentFiles.Add(child, parents = new List<SourceFile>());
                if (!parents.Contains(file))
                    parents.Add(file);
                // Only children found on disk are scanned in turn. Missing ones stay as
                // enumMissingReference dependencies.
                if (exists)
                    LoadEngines.Instance.FileScan(child);
            }
            UpdateFileScanStatus(file);
            SetFileScanStatus(file, data.ScanStatus);
            PauseLock.WaitOne();
        }

        /// <summary>
        /// Opens the copy of the file and points each reference it still holds to a scanned child
        /// at that child's copy (the child's FullPath after the copy), found by the reference's index.
        /// </summary>
        public override void Redirect(SourceFile file)
        {
            CADDependencyData data = DataCenter.GetDependencyData(file);
            List<ChildDependency> children = data == null ? null : data.Dependencies.GetImmediateChildDependencies(file);
            if (children == null || children.Count == 0)
                return;
            Inventor.ApprenticeServerDocument document = Open(file.FullPath);
            string revisionId, lastSavedLocation;
            object indices, oldPaths, currentPaths;
            document._GetReferenceInfo(out revisionId, out lastSavedLocation, out indices, out oldPaths, out currentPaths);
            int[] indexArray = indices as int[] ?? new int[0];
            string[] currentArray = currentPaths as string[] ?? new string[0];
            foreach (InventorDependency child in children.OfType<InventorDependency>())
            {
                // Children are matched to references by their stored Index, not by list position.
                // For example, Index 5 found at position 1 is compared with currentArray[1]. An
                // unmatched index or a target that does not exist leaves the reference unchanged.
                int i = Array.IndexOf(indexArray, child.Index);
                string newPath = child.DependentFile.FullPath;
                if (i < 0 || i >= currentArray.Length || !System.IO.File.Exists(newPath))
                    continue;
                foreach (Inventor.FileDescriptor descriptor in document.File.ReferencedFileDescriptors)
                {
                    // Descriptor names are compared with the scanned current path ignoring case,
                    // and every descriptor that matches is replaced.
                    if (string.Compare(descriptor.FullFileName, currentArray[i], true) == 0)
                        descriptor.ReplaceReference(newPath);
                }
            }
            // The document is saved back to the same path it was opened from.
            m_apprentice.FileSaveAs.AddFileToSave(document, file.FullPath);
            m_apprentice.FileSaveAs.ExecuteSave();
        }

        public override List<string> Validate(SourceFile file, ref List<ValidationIssue> issues)
        {
            return null;
        }

        /// <summary>Opens the file with the Apprentice server, started on first use.</summary>
        private Inventor.ApprenticeServerDocument Open(string fullPath)
        {
            // The first call creates the component, and later calls reuse it until Release.
            if (m_apprentice == null)
                m_apprentice = new Inventor.ApprenticeServerComponentClass();
            return m_apprentice.Open(fullPath);
        }

        public override void Release()
        {
            if (m_apprentice != null)
                m_apprentice.Close();
            m_apprentice = null;
        }
    }
}
