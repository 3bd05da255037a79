/*
 * Classifies DWG-family files, scans their external references through DWGDBXEngineWrapper, and
 * records the resulting dependency trees and scan statuses in DataCenter. AcceptFile sets a file's
 * type from its extension and creates its AcadDependencyData. Scan then enters
 * GetAcadSubComponents, which runs GetAcadReferencedSubComponent for each reference; that call
 * recurses back into GetAcadSubComponents for DWG-family children and copies each child's subtree
 * into the parent's data. Status flags for missing, unreadable or invalid children move upward
 * through ref parameters. Redirect rewrites reference paths and ref ids for moved files, and
 * Validate caches layout lists in a static dictionary that PreValidate clears. PostValidate then
 * cuts dependencies that loop back to their own root.
 */
using ADSK;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BulkUpload.Upload;

namespace BulkUpload.Model
{
    /// <summary>
    /// Load engine for the DWG, DWT, DWS, DXF and DGN types and the EnumTypeEverestDwg type. It is
    /// driven in phases: PreScan, Scan and PostScan; AcceptFile; Redirect; and PreValidate,
    /// Validate and PostValidate.
    /// </summary>
    public class AcadLoadEngine : LoadEngine
    {
        #region Static Member

        /// <summary>
        /// Caches only success. After a failed probe it stays false, so the next read of
        /// IsACADEngineAvailable probes again.
        /// </summary>
        private static Boolean m_isAvailable = false;

        #endregion
        #region Static Properties

        /// <summary>
        /// Calls HostApp at most once successfully. Each failing call logs the exception and
        /// returns false, and every later read retries and logs again until a call succeeds.
        /// </summary>
        public static bool IsACADEngineAvailable
        {
            get
            {
                if (!m_isAvailable)
                {
                    try
                    {
                        DWGDBXEngineWrapper.ACADUtility.HostApp();
                        // Set only after HostApp returns without throwing, so a throw leaves the
                        // cache false.
                        m_isAvailable = true;
                    }
                    catch (Exception ex)
                    {
                        BApp.BApplication.Instance.LogFile.Log(ex);
                    }
                }
                return m_isAvailable;
            }
        }

        #endregion

        #region DWGLayout

        /// <summary>
        /// Passed as an int to DependentFile.SetFileType in Redirect. Implicit numbering gives
        /// DWG=0, Image=1, DWF=2 and DGN=3, so reordering members changes the codes sent.
        /// </summary>
        private enum FileType
        {
            DWG = 0,
            Image,
            DWF,
            DGN,
        }

        /// <summary>
        /// Maps a validated drawing path to its layout list. Validate fills it and PreValidate
        /// clears it. The comparer ignores case, so lower-cased keys from Validate still match
        /// mixed-case lookups.
        /// </summary>
        private static readonly Dictionary<string, ArrayList> m_layoutLists = new Dictionary<string, ArrayList>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Returns the cached list, or a new empty list that is not stored when the path was never
        /// validated. Adding to that empty list therefore changes no cache. For non-Inventor-2D
        /// files, callers must pass the destination path that Validate used as the key.
        /// </summary>
        public static ArrayList GetACADFileDwgLayoutInfo(string fullPath)
        {
            ArrayList layoutList;
            if (!m_layoutLists.TryGetValue(fullPath, out layoutList))
            {
                layoutList = new ArrayList();
            }
            return layoutList;
        }

        #endregion DWGLayout

        /// <summary>
        /// Makes sure the prompt about Inventor-typed children without a usable Inventor install
        /// appears at most once per scan pass.
        /// </summary>
        private bool m_hasPromptedToUserForNoINV = false;

        #region Function override

        #region Scan

        public override void PreScan()
        {
            // Reset here so each new scan run can prompt again.
            m_hasPromptedToUserForNoINV = false;
        }

        /// <summary>
        /// Entry point for one top-level file. Non-Everest files already marked scanned are
        /// skipped, but Everest DWG files always go on. After the availability, password and
        /// version checks, the recursive walk in GetAcadSubComponents does the real work.
        /// </summary>
        public override void Scan(SourceFile file)
        {
            if (SourceFile.DocumentType.EnumTypeEverestDwg != file.Type)
            {
                if (file.IsScanned)
                    return;

                LoadEngines.InitCADFileToScan(file);
            }

            if (!CheckFileAvailableBeforeScan(file))
                return;

            ScanMemoryMonitor();

            // Even though file type is valid, it still has the case we cannot open the file as password protected drawing
            if (DWGDBXEngineWrapper.ACADUtility.IsPasswordProtected(file.FullPath))
            {
                SetFileScanStatus(file, CADDependencyData.ScanStatusType.enumFailedToOpen);
                return;
            }

            // Add supported check, if it's not supported, return enumVersionNotSupported
            bool issupportData = true;
            // Returns two results. issupportData false means version data could not be read,
            // giving enumInternalError. Otherwise isSupported chooses between scanning children
            // and enumVersionNotSupported.
            bool isSupported = IsSupportedData(file, ref issupportData);
            if (issupportData)
            {
                if (isSupported)
                {
                    // Starts empty. GetAcadSubComponents ORs in flags from problem children and
                    // stores the total through PostGetAcadSubComponents.
                    CADDependencyData.ChildFilterParams filterParams = CADDependencyData.ChildFilterParams.enumNone;
                    GetAcadSubComponents(file, ref filterParams);
                }
                else
                    SetFileScanStatus(file, CADDependencyData.ScanStatusType.enumVersionNotSupported);
            }
            else
                SetFileScanStatus(file, CADDependencyData.ScanStatusType.enumInternalError);
        }

        /// <summary>
        /// DGN files skip the version check, so obtainData keeps the caller's initial true. If the
        /// check throws, the result is false and obtainData keeps whatever value it had at the
        /// throw. With the callers' true start, that leads to enumVersionNotSupported.
        /// </summary>
        private static bool IsSupportedData(SourceFile file, ref bool obtainData)
        {
            bool isSupported;
            try
            {
                isSupported = (SourceFile.DocumentType.EnumTypeACADDGN == file.Type || // CheckFileVersion cannot check dgn file version.
                               DWGDBXEngineWrapper.ACADUtility.IsSupportACADFileVersion(file.FullPath, ref obtainData));
            }
            catch (Exception ex)
            {
                isSupported = false;
                string msg = "File full path:" + file.FullPath;
                BApp.BApplication.Instance.LogFile.Log(msg, ex);
            }

            return isSupported;
        }

        public override void PostScan()
        {
        }

        /// <summary>
        /// Recursive core of the scan. For a non-Everest DWG-family file, IsScanned works as a
        /// visited mark: reaching the file again returns only its stored AnyChildFilterParams. This
        /// stops endless recursion on cyclic references and avoids rescanning shared ones.
        /// </summary>
        private void GetAcadSubComponents(SourceFile parentFile, ref CADDependencyData.ChildFilterParams currentFileFilterParams)
        {
            if (parentFile == null)
                return;

            // For proxy parent, obtain its reference from proxy data, and won't scan dependency for proxy data. If we scan its data
            // again, then the data for the sub reference will be incorrect.
            // So for proxy parent, which is already scanned, just return the data
            if (IsACADTypeNotEverestDwg(parentFile))
            {
                if (parentFile.IsScanned)
                {
                    CADDependencyData dependencyData1 = DataCenter.GetDependencyData(parentFile);
                    if (dependencyData1 != null)
                        currentFileFilterParams |= dependencyData1.AnyChildFilterParams;
                    return;
                }

                // Marked before the references are walked, so a reference cycle leading back to
                // this file hits the early return above.
                parentFile.IsScanned = true;
            }

            #region UpdateUIPerhapsOnce()
            DataScanReportFixControl main = WizardController.Instance.GetWizardControl(WizardStepType.DataScanReportFix)
                as DataScanReportFixControl;
            if (main != null)
            {
                main.UpdateCurrentFileLabel(this, new UpdateCurrentNameEventArgs(parentFile.Name));
            }
            #endregion UpdateUIPerhapsOnce()

            // Repeated here because recursive calls enter this method directly, without going
            // through Scan.
            ScanMemoryMonitor();

            if (SourceFile.DocumentType.EnumTypeEverestDwg != parentFile.Type)
            {
                LoadEngines.InitCADFileToScan(parentFile);
            }

            // Even though file type is valid, it still has the case we cannot open the file as password protected drawing
            if (DWGDBXEngineWrapper.ACADUtility.IsPasswordProtected(parentFile.FullPath))
            {
                SetFileScanStatus(parentFile, CADDependencyData.ScanStatusType.enumFailedToOpen);
                return;
            }

            // The same password and version checks as Scan, needed for children reached by
            // recursion. The order matters: unreadable version data wins over an unsupported
            // version.
            bool obtainData = true;
            bool isSupported = IsSupportedData(parentFile, ref obtainData);
            if (!obtainData)
            {
                SetFileScanStatus(parentFile, CADDependencyData.ScanStatusType.enumInternalError);
                return;
            }
            else if (!isSupported)
            {
                SetFileScanStatus(parentFile, CADDependencyData.ScanStatusType.enumVersionNotSupported);
                return;
            }

            // Must be non-null, since it is used without a check when ref ids are recorded below;
            // AcceptFile creates it for every DWG-family type.
            CADDependencyData parentDependencyData = DataCenter.GetDependencyData(parentFile);

            // Cleared on rethrown exceptions so that the finally block does not record partial
            // results for an aborted scan.
            bool shouldRecordFilterParams = true;

            try
            {
                DWGDBXEngineWrapper.InterfaceException ex = new DWGDBXEngineWrapper.InterfaceException();
                DWGDBXEngineWrapper.DependentFile[] dependencyFiles = DWGDBXEngineWrapper.ACADUtility.GetDependencies(parentFile.FullPath, ex);
                // Removes duplicate references by upper-cased source path. For example, "C:\A.dwg"
                // and "c:\a.DWG" in the same drawing are processed once, and only the first one's
                // ref id is stored.
                HashSet<string> hashPath = new HashSet<string>();
                foreach (DWGDBXEngineWrapper.DependentFile currentDependencyFile in dependencyFiles)
                {
                    // On cancel the loop stops, but the finally block still runs.
                    // PostGetAcadSubComponents then updates the parent index but skips the status
                    // and progress work.
                    if (CancelSignal)
                        break;

                    if (hashPath.Add((currentDependencyFile.GetSourcePath()).ToUpper()))
                    {
                        // Records source path to ref id. Redirect later copies this id to the
                        // reference's destination path.
                        parentDependencyData.AddChildPathToRefId(currentDependencyFile.GetSourcePath(), currentDependencyFile.GetRefId().ToString());
                        GetAcadReferencedSubComponent(currentDependencyFile, parentFile, ref currentFileFilterParams);
                    }
                }
            }
            catch (BUUException)
            {
                // if this is a BUU exception, we don't need to record it. Since it's a throw out exception,
                // let's create a real exception when it's thrown out.
                shouldRecordFilterParams = false;
                // A BUUException (for example the user declining the prompt) passes through every
                // recursion level. Each level skips its post-processing, so the whole scan
                // unwinds.
                throw;
            }
            catch (System.IO.IOException exp)
            {
                string msg = "Parent file full path:" + parentFile.FullPath;
                BApp.BApplication.Instance.LogFile.Log(msg, exp);
                shouldRecordFilterParams = false;
                throw;
            }
            catch (Exception ex)
            {
                string msg = "Parent file full path:" + parentFile.FullPath;
                BApp.BApplication.Instance.LogFile.Log(msg, ex);
                // Any other failure marks only this parent as internally failed. Because
                // shouldRecordFilterParams is still true, the finally block still runs
                // PostGetAcadSubComponents.
                parentDependencyData.ScanStatus = CADDependencyData.ScanStatusType.enumInternalError;
                return;
            }
            finally
            {
                if (shouldRecordFilterParams)
                    PostGetAcadSubComponents(parentFile, parentDependencyData, currentFileFilterParams);

                // Runs on every exit path, including rethrows, so a pause request takes effect
                // after each parent file finishes.
                this.PauseLock.WaitOne();
            }
        }

        /// <summary>
        /// Handles one reference of parentFile. It works out a status from the reference state,
        /// finds or creates the child SourceFile, applies the Inventor-install rule, and scans the
        /// child. The finally block records the dependency and ORs the child's problem flags into
        /// parentFilterParams.
        /// </summary>
        private void GetAcadReferencedSubComponent(DWGDBXEngineWrapper.DependentFile dependencyFile, SourceFile parentFile, ref CADDependencyData.ChildFilterParams parentFilterParams)
        {
            CADDependencyData.ChildFilterParams filterParams = CADDependencyData.ChildFilterParams.enumNone;
            SourceFile childFile = null;
            AcadDependency.DependencyStatus dependencyStatus = AcadDependency.DependencyStatus.EnumFileReferencedOK;
            bool toAddDependency = true;
            try
            {
                string fullPath = dependencyFile.GetSourcePath();
                FileInfo fi = new FileInfo(fullPath);
                // Can change later: the Unloaded case forces it false, and AddFileFoundByScan may
                // update it through its ref parameter.
                bool fileExists = fi.Exists;

                // Maps the reference state to a provisional status. This value survives only on
                // the early return in the Inventor branch below; every other normal path
                // overwrites it after the child is scanned or found missing.
                switch (dependencyFile.GetXrefStatus())
                {
                    case (int)ADSK.DependentFile.XrefStatus.XrefStatus_Loaded:
                    case (int)ADSK.DependentFile.XrefStatus.XrefStatus_Resolved:
                        {
                            // Loaded or resolved references are OK only if the file exists on
                            // disk; otherwise they count as not found.
                            dependencyStatus = fileExists ? AcadDependency.DependencyStatus.EnumFileReferencedOK :
                                                            AcadDependency.DependencyStatus.EnumFileNotFound;
                            break;
                        }
                    case (int)ADSK.DependentFile.XrefStatus.XrefStatus_NotDeterminated:
                        {
                            dependencyStatus = AcadDependency.DependencyStatus.EnumFileInternalError;
                            break;
                        }
                    case (int)ADSK.DependentFile.XrefStatus.XrefStatus_Unloaded:
                        {
                            dependencyStatus = AcadDependency.DependencyStatus.EnumFileNotFound;
                            // Forcing fileExists false sends an unloaded reference down the
                            // missing-reference branch, even when the file exists.
                            fileExists = false;
                            break;
                        }
                    case (int)ADSK.DependentFile.XrefStatus.XrefStatus_Unresolved:
                        {
                            // An unresolved reference is reported as unreadable only when the
                            // target is password protected; otherwise it is an internal error.
                            if (DWGDBXEngineWrapper.ACADUtility.IsPasswordProtected(fullPath))
                                dependencyStatus = AcadDependency.DependencyStatus.EnumFileCanNotRead;
                            else
                                dependencyStatus = AcadDependency.DependencyStatus.EnumFileInternalError;
                            break;
                        }
                    default:
                        {
                            // Any other state creates the child here and takes its status from
                            // whatever scan data the child already has.
                            childFile = AddFileFoundByScan(fullPath, parentFile, ref fileExists);
                            dependencyStatus = GetDependencyStatusFromScannedChildFile(childFile);
                            break;
                        }
                }

                // Every other case creates the child after the switch, so childFile is non-null
                // from here on unless an exception occurs.
                if (childFile == null)
                    childFile = AddFileFoundByScan(fullPath, parentFile, ref fileExists);

                if (SourceFile.DocumentType.EnumTypeInventorPart == childFile.Type ||
                    SourceFile.DocumentType.EnumTypeInventorAssembly == childFile.Type ||
                    SourceFile.DocumentType.EnumTypeInventorDrawing == childFile.Type ||
                    SourceFile.DocumentType.EnumTypeInventorPresentation == childFile.Type ||
                    SourceFile.DocumentType.EnumTypeEverestDwg == childFile.Type)
                {
                    // Inventor-typed children cannot be scanned without an installed, registered
                    // Inventor.
                    if (!BulkUpload.BApp.BApplication.Instance.IsInventorInstalled ||
                        !BulkUpload.BApp.BApplication.Instance.IsRequiredInventorVersionRegistered)
                    {
                        if (!m_hasPromptedToUserForNoINV)
                        {
                            // Shown once per scan pass. Any answer other than OK throws and ends
                            // the whole scan.
                            DialogResult userSelection = DataCenter.ProgressCallback.OnInvFilesFoundByScanWithNoInvInstalled();
                            m_hasPromptedToUserForNoINV = true;

                            // We need to stop when OnInvFilesFoundByScanWithNoInvInstalled return false
                            if (DialogResult.OK != userSelection)
                            {
                                throw new BUUException(BUUExceptionCode.InvFilesFoundByScanWithNoInvInstalled);
                            }
                        }

                        // The parent is remembered once for later cleanup, and the child is
                        // reported as a missing file. The return skips scanning the child, but the
                        // finally block still records it with the provisional status from the
                        // switch.
                        if (!DataCenter.FilesWithInvChildrenToRemove.Contains(parentFile))
                            DataCenter.FilesWithInvChildrenToRemove.Add(parentFile);
                        DataCenter.ProgressCallback.OnRemoveScanMissingFile(childFile, false);
                        return;
                    }

                    if (BApp.BApplication.Instance.DataCenter.ProjectFile == null)
                    {
                        // Determines the project only once, when the first Inventor-typed child is
                        // met and no project is set.
                        DataCenter.DetermineInventorProject();
                    }
                }

                // speed up scan by checking file path for the existence
                if (fileExists)
                {
                    // DWG-family children are walked by this engine, so their flags return through
                    // filterParams. Everest and other types go to the shared FileScan, and
                    // filterParams then stays enumNone.
                    if (IsACADTypeNotEverestDwg(childFile))
                    {
                        GetAcadSubComponents(childFile, ref filterParams);
                    }
                    else
                    {
                        LoadEngines.Instance.FileScan(childFile);
                    }

                    // Seeds the visited set with parent and child, so copying stops at any path
                    // that leads back to either of them.
                    HashSet<SourceFile> fileList = new HashSet<SourceFile>() { parentFile, childFile };
                    CADDependencyData parentDependencyData = DataCenter.GetDependencyData(parentFile);
                    // Copies the child's subtree into the parent's data, keyed by each
                    // intermediate file. For example, if A references B and B references C, A's
                    // data gains the entry B->C next to its own A->B.
                    AppendChildDependencyScanDataToParent(childFile, parentDependencyData, fileList);
                    // Final status comes from the child's scan result. For example, a child that
                    // ended with enumVersionNotSupported gives EnumFileInvalidFormat.
                    dependencyStatus = GetDependencyStatusFromScannedChildFile(childFile);
                }
                else
                {
                    SetFileScanStatus(childFile, CADDependencyData.ScanStatusType.enumMissingReference);
                    dependencyStatus = AcadDependency.DependencyStatus.EnumFileNotFound;
                }
            }
            catch (BUUException)
            {
                // if this is a BUU exception, we don't need to record it. Since it's a throw out exception,
                // let's create a real exception when it's thrown out.
                toAddDependency = false;
                // No dependency is recorded when the scan is aborting.
                throw;
            }
            catch (System.IO.IOException)
            {
                toAddDependency = false;
                throw;
            }
            catch (Exception ex)
            {
                string msg = "File full path:" + (childFile != null ? childFile.FullPath : dependencyFile.GetSourcePath());
                BApp.BApplication.Instance.LogFile.Log(msg, ex);
                // A failure on this reference marks it unreadable. The finally block still records
                // it if the child was already created, and that adds enumContainsUnableToReadFiles
                // to the parent.
                dependencyStatus = AcadDependency.DependencyStatus.EnumFileCanNotRead;
                return;
            }
            finally
            {
                // Records the dependency under the parent, turns its status into a parent flag,
                // and merges the flags gathered while scanning the child.
                if (toAddDependency && childFile != null)
                {
                    AddAcadDependency(dependencyStatus, parentFile, ref childFile);
                    SetParentFilterParams(dependencyStatus, ref parentFilterParams);
                    parentFilterParams |= filterParams;
                }
            }
        }

        /// <summary>
        /// Only not-found, unreadable and invalid-format statuses set a flag. OK,
        /// issues-in-children, internal-error and unload statuses add nothing. Flags are only ORed,
        /// never cleared.
        /// </summary>
        private static void SetParentFilterParams(AcadDependency.DependencyStatus dependencyStatus, ref CADDependencyData.ChildFilterParams parentFilterParams)
        {
            switch (dependencyStatus)
            {
                case AcadDependency.DependencyStatus.EnumFileNotFound:
                    parentFilterParams |= CADDependencyData.ChildFilterParams.enumContainsMissingFiles;
                    break;
                case AcadDependency.DependencyStatus.EnumFileCanNotRead:
                    parentFilterParams |= CADDependencyData.ChildFilterParams.enumContainsUnableToReadFiles;
                    break;
                case AcadDependency.DependencyStatus.EnumFileInvalidFormat:
                    parentFilterParams |= CADDependencyData.ChildFilterParams.enumContainsInvalidFormatFiles;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Turns a child's stored scan status into a dependency status. Unlisted scan statuses
        /// count as ReferencedOK. The child's dependency data is used without a null check, so it
        /// must exist.
        /// </summary>
        private static AcadDependency.DependencyStatus GetDependencyStatusFromScannedChildFile(SourceFile childFile)
        {
            AcadDependency.DependencyStatus dependencyStatus = AcadDependency.DependencyStatus.EnumFileReferencedOK;

            switch (DataCenter.GetDependencyData(childFile).ScanStatus)
            {
                case CADDependencyData.ScanStatusType.enumSucessfullyScanned:
                    dependencyStatus = AcadDependency.DependencyStatus.EnumFileReferencedOK;
                    break;
                case CADDependencyData.ScanStatusType.enumIssuesInChildren:
                    dependencyStatus = AcadDependency.DependencyStatus.EnumFileIssuesInChildren;
                    break;
                case CADDependencyData.ScanStatusType.enumInternalError:
                    dependencyStatus = AcadDependency.DependencyStatus.EnumFileInternalError;
                    break;
                case CADDependencyData.ScanStatusType.enumFailedToOpen:
                    dependencyStatus = AcadDependency.DependencyStatus.EnumFileCanNotRead;
                    break;
                case CADDependencyData.ScanStatusType.enumVersionNotSupported:
                    dependencyStatus = AcadDependency.DependencyStatus.EnumFileInvalidFormat;
                    break;
                case CADDependencyData.ScanStatusType.enumUnloadXref:
                    dependencyStatus = AcadDependency.DependencyStatus.EnumFileUnload;
                    break;
                case CADDependencyData.ScanStatusType.enumMissingReference:
                    dependencyStatus = AcadDependency.DependencyStatus.EnumFileNotFound;
                    break;
                default:
                    break;
            }

            return dependencyStatus;
        }

        /// <summary>
        /// Depth-first copy of the child's dependency lists into parentDependencyData. Each level
        /// reads the lists stored in that file's own dependency data. parentFileList is the visited
        /// set that ends the walk on cycles.
        /// </summary>
        private static void AppendChildDependencyScanDataToParent(SourceFile childFile, CADDependencyData parentDependencyData, HashSet<SourceFile> parentFileList)
        {
            CADDependencyData childDependencyData = DataCenter.GetDependencyData(childFile);
            List<ChildDependency> grandChildDependencyList;
            if (childDependencyData != null && parentDependencyData != null &&
                childDependencyData.Dependencies.ParentFileToChildDependencies.TryGetValue(childFile, out grandChildDependencyList))
            {
                foreach (ChildDependency childDependency in grandChildDependencyList)
                {
                    // Added under childFile rather than the parent, which keeps the tree shape
                    // inside the root's data.
                    parentDependencyData.Dependencies.AddDependency(childFile, childDependency);
                    // Recurses only the first time a file is reached, so shared or cyclic
                    // references are expanded once.
                    if (parentFileList.Add(childDependency.DependentFile))
                    {
                        AppendChildDependencyScanDataToParent(childDependency.DependentFile, parentDependencyData, parentFileList);
                    }
                }
            }
        }

        private static void AddAcadDependency(AcadDependency.DependencyStatus status, SourceFile parentFile, ref SourceFile childFile)
        {
            // Stores the child's path as it is at scan time. The parent's dependency data must
            // exist, since it is used without a check.
            AcadDependency dependency = new AcadDependency(childFile, childFile.FullPath, status);

            CADDependencyData parentData = DataCenter.GetDependencyData(parentFile);
            parentData.Dependencies.AddDependency(parentFile, dependency);
        }

        /// <summary>
        /// Runs after a parent's references are walked. It adds parentFile to each immediate
        /// child's parent list in FileToParentFiles, without duplicates, and then, unless
        /// cancelled, sets the final status and flags and reports progress.
        /// </summary>
        private void PostGetAcadSubComponents(SourceFile parentFile, CADDependencyData dependencyData, CADDependencyData.ChildFilterParams childrenFilterParams)
        {
            List<SourceFile> fileList = dependencyData.Dependencies.GetImmediateChildrenFile(parentFile);
            foreach (SourceFile sourceFile in fileList)
            {
                List<SourceFile> fileParents;
                // This reverse index is what GetAllParents climbs and what RemoveDependencies
                // trims.
                bool hasParents = DataCenter.FileToParentFiles.TryGetValue(sourceFile, out fileParents);
                if (!hasParents)
                {
                    fileParents = new List<SourceFile>() { parentFile };
                    DataCenter.FileToParentFiles.Add(sourceFile, fileParents);
                }
                else
                {
                    if (!fileParents.Contains(parentFile))
                        fileParents.Add(parentFile);
                }
            }

            if (!CancelSignal)
            {
                // Skipped on cancel, so a cancelled parent keeps its earlier status and stored
                // flags.
                UpdateFileScanStatus(parentFile);
                // Read back by GetAcadSubComponents when this file is reached again as someone's
                // child.
                dependencyData.AnyChildFilterParams = childrenFilterParams;

                // Everest DWG files are not reported from here.
                if (SourceFile.DocumentType.EnumTypeEverestDwg != parentFile.Type)
                {
                    DataCenter.ProgressCallback.DoCallback(parentFile, dependencyData, DataCenter.ProcessedFiles.Count); 
                    LoadEngines.Instance.ReportProgress(parentFile);
                }
            }
        }

        /// <summary>
        /// Idempotent: a file gets exactly one AcadDependencyData, and later calls leave it as it
        /// is.
        /// </summary>
        public override void CreateCADDependencyData(SourceFile file)
        {
            if (!DataCenter.CADDependentFilesToDependencyData.ContainsKey(file))
            {
                AcadDependencyData dependencyData = new AcadDependencyData();
                DataCenter.CADDependentFilesToDependencyData.Add(file, dependencyData);
            }
        }

        #endregion Scan

        #region Accept
        /// <summary>
        /// The six types this engine accepts, including Everest DWG.
        /// </summary>
        private static bool IsACADType(SourceFile file)
        {
            return (SourceFile.DocumentType.EnumTypeNormalDwg == file.Type ||
                SourceFile.DocumentType.EnumTypeEverestDwg == file.Type ||
                SourceFile.DocumentType.EnumTypeACADDWS == file.Type ||
                SourceFile.DocumentType.EnumTypeACADDWT == file.Type ||
                SourceFile.DocumentType.EnumTypeACADDXF == file.Type ||
                SourceFile.DocumentType.EnumTypeACADDGN == file.Type);
        }

        /// <summary>
        /// Leaves out Everest DWG. These are the types this engine recurses into and guards with
        /// IsScanned.
        /// </summary>
        private static bool IsACADTypeNotEverestDwg(SourceFile file)
        {
            return (SourceFile.DocumentType.EnumTypeNormalDwg == file.Type ||
                SourceFile.DocumentType.EnumTypeACADDWS == file.Type ||
                SourceFile.DocumentType.EnumTypeACADDWT == file.Type ||
                SourceFile.DocumentType.EnumTypeACADDXF == file.Type ||
                SourceFile.DocumentType.EnumTypeACADDGN == file.Type);
        }

        /// <summary>
        /// Includes the Everest DWG and project types. AcceptFile uses it to avoid testing such
        /// files for DGN content.
        /// </summary>
        private static bool IsInventorType(SourceFile file)
        {
            return (SourceFile.DocumentType.EnumTypeInventorAssembly == file.Type ||
                SourceFile.DocumentType.EnumTypeInventorPresentation == file.Type ||
                SourceFile.DocumentType.EnumTypeInventorDrawing == file.Type ||
                SourceFile.DocumentType.EnumTypeInventorPart == file.Type ||
                SourceFile.DocumentType.EnumTypeInventorProject == file.Type ||
                SourceFile.DocumentType.EnumTypeEverestDwg == file.Type);
        }

        /// <summary>
        /// Chooses the type from the lower-cased extension. For example, "Plan.DWT" gives ".dwt"
        /// and EnumTypeACADDWT, while a ".dwg" is split by IsInventorDwg. Other extensions are
        /// tested as DGN only if they are not already an Inventor type. If this throws, the type is
        /// left as it was.
        /// </summary>
        public override void AcceptFile(SourceFile file)
        {
            try
            {
                FileInfo fi = new FileInfo(file.FullPath);
                string ext = fi.Extension.ToLower();
                if (".dwg" == ext)
                    file.Type = DWGDBXEngineWrapper.ACADUtility.IsInventorDwg(file.FullPath) ?
                        SourceFile.DocumentType.EnumTypeEverestDwg : SourceFile.DocumentType.EnumTypeNormalDwg;
                else if (".dwt" == ext)
                    file.Type = SourceFile.DocumentType.EnumTypeACADDWT;
                else if (".dws" == ext)
                    file.Type = SourceFile.DocumentType.EnumTypeACADDWS;
                else if (".dxf" == ext)
                    file.Type = SourceFile.DocumentType.EnumTypeACADDXF;
                else if (!IsInventorType(file) && DWGDBXEngineWrapper.ACADUtility.IsDGNFile(file.FullPath))
                    file.Type = SourceFile.DocumentType.EnumTypeACADDGN;
            }
            catch (Exception ex)
            {
                string msg = "FileName:" + file.FullPath;
                BApp.BApplication.Instance.LogFile.Log(msg, ex);
            }

            // Registers this engine and its data for any DWG-family type, including a type set
            // before this call.
            if (IsACADType(file))
            {
                DataCenter.GetLoadEngineTypes(file).Add(this.GetType());
                CreateCADDependencyData(file);
            }
        }
        #endregion Accept

        #region Redirect
        /// <summary>
        /// Updates references for a file that moves to NewParent. Everest DWG files keep only their
        /// AcadDependency children and have their paths rewritten by FixPath. For other types
        /// FixPath is not called, and only ref ids are copied from each child's source path to its
        /// destination path.
        /// </summary>
        public override void Redirect(SourceFile file)
        {
            string targetFullPath = file.FullPath;
            // Destination is made by joining NewParent.FullPath and Name directly, so
            // NewParent.FullPath must already end with a separator.
            DWGDBXEngineWrapper.DependentFile dependencyFile = new DWGDBXEngineWrapper.DependentFile(file.NewParent.FullPath + file.Name, targetFullPath);
            CADDependencyData cadDependencyData = BApp.BApplication.Instance.DataCenter.GetDependencyData(file);
            if (cadDependencyData != null)
            {
                Dependencies dependencies = cadDependencyData.Dependencies;
                if (dependencies != null)
                {
                    List<ChildDependency> childrenDependencies = dependencies.GetImmediateChildDependencies(file);
                    List<ChildDependency> finalChildrenDependencies = new List<ChildDependency>();

                    if (SourceFile.DocumentType.EnumTypeEverestDwg == file.Type)
                    {
                        foreach (ChildDependency child in childrenDependencies)
                        {
                            if (child is AcadDependency)
                                finalChildrenDependencies.Add(child);
                        }

                        childrenDependencies = finalChildrenDependencies;
                    }

                    // With no children there is nothing to rewrite or remap.
                    if (0 < childrenDependencies.Count)
                    {
                        List<DWGDBXEngineWrapper.DependentFile> acadDependencyInfoList = new List<DWGDBXEngineWrapper.DependentFile>();
                        foreach (ChildDependency childDependency in childrenDependencies)
                        {
                            string childSourceFullName = childDependency.DependentFile.FullPath;
                            SourceFile duplicateFile;
                            string childDestinFullName;
                            // A child that conflicts with a duplicate is redirected to the
                            // duplicate's destination instead of its own.
                            if (BApp.BApplication.Instance.DataCenter.ConifyConflictChildDependencyToDuplicateFile.TryGetValue(childDependency, out duplicateFile))
                            {
                                childDestinFullName = duplicateFile.NewParent.FullPath + duplicateFile.Name;
                            }
                            else
                            {
                                childDestinFullName = childDependency.DependentFile.NewParent.FullPath + childDependency.DependentFile.Name;
                            }

                            DWGDBXEngineWrapper.DependentFile childInfo
                                = new DWGDBXEngineWrapper.DependentFile(childDestinFullName, childSourceFullName);

                            childInfo.SetFileType((int)GetFileType(childDependency.DependentFile.Name));

                            acadDependencyInfoList.Add(childInfo);
                        }
                        DWGDBXEngineWrapper.DependentFile[] dependencyChildInfoList = acadDependencyInfoList.ToArray();

                        if (SourceFile.DocumentType.EnumTypeEverestDwg == file.Type &&
                            !DWGDBXEngineWrapper.ACADUtility.FixPath(dependencyFile, dependencyChildInfoList))
                        {
                            BApp.BApplication.Instance.LogFile.Log("ACAD file Redirect error:" + file.FullPath,
                                                                   Logger.LogLevel.Warning);
                            // On failure no ref ids are remapped, and the whole progress run is
                            // flagged as stopped.
                            DataCenter.IsProgressStopped = true;
                        }
                        else
                        {
                            Array.ForEach(dependencyChildInfoList,
                               (childFile) =>
                               {
                                   string refId;
                                   if (cadDependencyData.GetRefIdByChildPath(childFile.GetSourcePath(), out refId))
                                   {
                                       // The source-path key stays and the destination path gets
                                       // the same id, so lookups by either path succeed.
                                       cadDependencyData.AddChildPathToRefId(childFile.GetDestinationPath(), refId);
                                   }
                               }
                            );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Suffix checks are case-sensitive. For example, "A.DWG" fails the DWG test and is then
        /// checked as DGN, becoming Image if that also fails.
        /// </summary>
        private static FileType GetFileType(string fileName)
        {
            FileType fileType = FileType.Image;
            if (fileName.EndsWith(".dwg"))
                fileType = FileType.DWG;
            else if (fileName.EndsWith(".dwf") || fileName.EndsWith(".dwfx"))
                fileType = FileType.DWF;
            else if (DWGDBXEngineWrapper.ACADUtility.IsDGNFile(fileName))
                fileType = FileType.DGN;
            else
                fileType = FileType.Image;

            return fileType;
        }
        #endregion Redirect
        #region Validate

        public override void PreValidate()
        {
            base.PreValidate();
            // Each validation pass starts with an empty layout cache.
            if (m_layoutLists != null)
                m_layoutLists.Clear();
        }

        /// <summary>
        /// Opens the file at its current path for Inventor 2D files and at its destination path for
        /// all others, lower-cased. Only Inventor 2D files return a list: their reference paths,
        /// lower-cased and without duplicates. Others return an empty list. Exceptions are logged
        /// and rethrown.
        /// </summary>
        public override List<string> Validate(SourceFile file, ref List<ValidationIssue> issues)
        {
            string fullName = file.FullPath.ToLower();
            if (!file.IsInventor2DFile)
                fullName = (file.NewParent.FullPath + file.Name).ToLower();

            DWGDBXEngineWrapper.InterfaceException ex = new DWGDBXEngineWrapper.InterfaceException();
            List<string> pathList = new List<string>() { };

            try
            {
                DWGDBXEngineWrapper.ACADUtility.CollectionMode collectionMode;
                if (file.IsInventor2DFile)
                {
                    collectionMode = DWGDBXEngineWrapper.ACADUtility.CollectionMode.OBJECT_2D; // 2d xref only
                }
                else
                {
                    collectionMode = DWGDBXEngineWrapper.ACADUtility.CollectionMode.OBJECT_ALL; // both 2d and 3d xref, for 3d acad file and sheetset
                }
                ArrayList dwgLayoutList = new ArrayList();
                DWGDBXEngineWrapper.DependentFile[] dependencyFiles = DWGDBXEngineWrapper.ACADUtility.GetDependenciesAndDwgLayoutInfo(fullName, ref dwgLayoutList, ex, collectionMode);

                if (file.IsInventor2DFile) // Only collect inventor drawing 2d references
                {
                    foreach (DWGDBXEngineWrapper.DependentFile currentDependencyFile in dependencyFiles)
                    {
                        // Lower-casing makes the duplicate check ignore case.
                        if (!pathList.Contains(currentDependencyFile.GetSourcePath().ToLower()))
                            pathList.Add(currentDependencyFile.GetSourcePath().ToLower());
                    }
                }

                // We need at least to save layout name information to prevent it lost from second time validation (a.k.a renaming backup)
                if (!m_layoutLists.ContainsKey(fullName))
                    m_layoutLists.Add(fullName, dwgLayoutList);
            }
            catch (Exception exp)
            {
                BApp.BApplication.Instance.LogFile.Log(exp);
                throw;
            }
            return pathList;
        }

        /// <summary>
        /// Finds, for each DWG-family file, the parents in its own dependency data that list a
        /// child whose path equals the file itself, meaning a cycle back to the root. Each such
        /// parent and all of its ancestors then lose that dependency from their data, and the
        /// removals are saved for later restoration.
        /// </summary>
        public override void PostValidate()
        {
            Dictionary<SourceFile, List<SourceFile>> rootFileToCircleParentFiles = new Dictionary<SourceFile, List<SourceFile>>();
            Dictionary<SourceFile, List<ChildDependency>> parentFileToCircleChildDependency = new Dictionary<SourceFile, List<ChildDependency>>();

            foreach (SourceFile file in DataCenter.CADDependentFiles)
            {
                if (SourceFile.DocumentType.EnumTypeNormalDwg == file.Type ||
                    SourceFile.DocumentType.EnumTypeEverestDwg == file.Type ||
                    SourceFile.DocumentType.EnumTypeACADDWS == file.Type ||
                    SourceFile.DocumentType.EnumTypeACADDWT == file.Type ||
                    SourceFile.DocumentType.EnumTypeACADDXF == file.Type ||
                    SourceFile.DocumentType.EnumTypeACADDGN == file.Type)
                {
                    // Fills parentFileToCircleChildDependency with each parent key whose list
                    // points back at file.
                    getCircularDependency(ref rootFileToCircleParentFiles, ref parentFileToCircleChildDependency, file);
                }
            }

            foreach (SourceFile rootToCircle in parentFileToCircleChildDependency.Keys)
            {
                List<ChildDependency> childDependencies = parentFileToCircleChildDependency[rootToCircle];
                List<SourceFile> allCircleParents = new List<SourceFile>();
                // The list begins with rootToCircle itself and then every ancestor up the reverse
                // index.
                GetAllParents(rootToCircle, ref allCircleParents);
                foreach (SourceFile circleParent in allCircleParents)
                {
                    foreach (ChildDependency dep in childDependencies)
                    {
                        // Each ancestor acts as the root whose data is trimmed, and rootToCircle
                        // is the key the dependency is removed from.
                        RemoveDependencies(circleParent, rootToCircle, dep);
                    }
                }
            }

        }

        // Get all parents recursively for a sourceFile, that is to say, get grandparents as well.
        private static void GetAllParents(SourceFile file, ref List<SourceFile> allParents)
        {
            // Always includes the file itself. The Contains checks stop recursion when
            // FileToParentFiles has cycles, for example A listed as B's parent and B as A's.
            if (!allParents.Contains(file))
            {
                allParents.Add(file);
            }

            List<SourceFile> parents;
            BApp.BApplication.Instance.DataCenter.FileToParentFiles.TryGetValue(file, out parents);
            if (null != parents)
            {
                foreach (SourceFile parent in parents)
                {
                    if (!allParents.Contains(parent))
                    {
                        allParents.Add(parent);
                        GetAllParents(parent, ref allParents);
                    }
                }
            }
        }

        // Before doing algorithm to eliminate depedencies, backup them to a temporary data structure.
        private static void AddBackupCircle(SourceFile rootFile, SourceFile parentFile, ChildDependency dep)
        {
            // BackUpForCircle maps root to parent to removed dependencies. A new root or new
            // parent gets a fresh entry; an existing pair gains the dependency only if it is not
            // already listed.
            Dictionary<SourceFile, Dictionary<SourceFile, List<ChildDependency>>> backForCircle = DataCenter.BackUpForCircle;
            Dictionary<SourceFile, List<ChildDependency>> parentToCircleDep;
            if (backForCircle.TryGetValue(rootFile, out parentToCircleDep))
            {
                if (null == parentToCircleDep)
                {
                    parentToCircleDep = new Dictionary<SourceFile, List<ChildDependency>>();
                }
                List<ChildDependency> deps;
                if (parentToCircleDep.TryGetValue(parentFile, out deps))
                {
                    if (null == deps)
                    {
                        deps = new List<ChildDependency>();
                    }
                    if (!deps.Contains(dep))
                    {
                        deps.Add(dep);
                    }
                }
                else
                {
                    deps = new List<ChildDependency>() { dep };
                    parentToCircleDep.Add(parentFile, deps);
                }
            }
            else
            {
                List<ChildDependency> deps = new List<ChildDependency>() { dep };
                parentToCircleDep = new Dictionary<SourceFile, List<ChildDependency>>(){
                        {parentFile, deps}};
                backForCircle.Add(rootFile, parentToCircleDep);
            }
        }

        /// <summary>
        /// Remove dependency and update corresponding data structure 
        /// (1.parentFileToCircleChildDependency 
        /// 2.rootFileToCircleParentFiles 
        /// 3.FileToParentFiles 
        /// 4.ParentFileToChildDependencies)
        /// This function would backup removed data for future use.
        /// </summary>
        /// <param name="rootFile">root file in dependecy tree</param>
        /// <param name="parentFile">parent file of to be removed depdency</param>
        /// <param name="dep">to be removed dependency</param>
        private static void RemoveDependencies(SourceFile rootFile, SourceFile parentFile, ChildDependency dep)
        {
            // Returns silently on null input, on missing data, or when dep is not listed under
            // parentFile in the root's data. Backups therefore record only dependencies that were
            // actually removed.
            if (null == rootFile || null == parentFile || null == dep)
                return;
            CADDependencyData rootFileDependencyData = DataCenter.GetDependencyData(rootFile);
            if (null == rootFileDependencyData)
                return;
            Dictionary<SourceFile, List<ChildDependency>> rootFileToChildDependencies
                = rootFileDependencyData.Dependencies.ParentFileToChildDependencies;
            List<ChildDependency> childDependency;
            if (!rootFileToChildDependencies.TryGetValue(parentFile, out childDependency))
                return;

            if (null == childDependency || !childDependency.Contains(dep))
            {
                return;
            }
            else
            {
                childDependency.Remove(dep);
                // An emptied list is dropped so the parent no longer appears to have children in
                // this root's data.
                if (0 == childDependency.Count)
                    rootFileToChildDependencies.Remove(parentFile);
            }

            List<SourceFile> childParents;
            if (BApp.BApplication.Instance.DataCenter.FileToParentFiles.TryGetValue(dep.DependentFile, out childParents)
                && childParents.Contains(parentFile))
            {
                // Keeps the reverse index in step with the removal.
                childParents.Remove(parentFile);
            }
            AddBackupCircle(rootFile, parentFile, dep);
        }

        /// <summary>
        /// Checks every parent key in file's dependency data and stops at the first dependency in
        /// each list whose path matches file. Each hit is recorded in both dictionaries, and a
        /// dependency already recorded for that parent is not added again.
        /// </summary>
        private static void getCircularDependency(
            ref Dictionary<SourceFile, List<SourceFile>> rootFileToCircleParentFiles,
            ref Dictionary<SourceFile, List<ChildDependency>> parentFileToCircleChildDependency,
            SourceFile file)
        {
            CADDependencyData data = DataCenter.GetDependencyData(file);
            if (null != data)
            {
                Dictionary<SourceFile, List<ChildDependency>> childrenParentFileToChildDependencies = data.Dependencies.ParentFileToChildDependencies;
                foreach (SourceFile parent in childrenParentFileToChildDependencies.Keys)
                {
                    List<ChildDependency> childrenChildDependency = childrenParentFileToChildDependencies[parent];
                    if (null != childrenChildDependency)
                    {
                        foreach (ChildDependency d in childrenChildDependency)
                        {
                            // An exact, case-sensitive string comparison, so paths that differ
                            // only in case do not count as a cycle.
                            if (d.DependentFile.FullPath == file.FullPath)
                            {
                                List<SourceFile> circleParents;
                                if (rootFileToCircleParentFiles.TryGetValue(file, out circleParents))
                                {
                                    if (!circleParents.Contains(parent))
                                    {
                                        circleParents.Add(parent);
                                    }
                                }
                                else
                                {
                                    circleParents = new List<SourceFile>();
                                    circleParents.Add(parent);
                                    rootFileToCircleParentFiles.Add(file, circleParents);
                                }

                                List<ChildDependency> circleDep;
                                if (parentFileToCircleChildDependency.TryGetValue(parent, out circleDep))
                                {
                                    if (circleDep.Contains(d))
                                    {
                                        break;
                                    }
                                    circleDep.Add(d);
                                }
                                else
                                {
                                    circleDep = new List<ChildDependency>() { d };
                                    parentFileToCircleChildDependency.Add(parent, circleDep);
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        #endregion Validate

        /// <summary>
        /// Returns an empty string when no folder mapping is selected. Otherwise it passes the
        /// source folder, cone path, vault path and every mapped share to the engine and returns
        /// its answer.
        /// </summary>
        public static String ComputeDestinationPath(String srcPath)
        {
            string pathFromEngine = string.Empty;
            if (null != BulkUpload.BApp.BApplication.Instance.DataCenter.SelectedFolderMapping)
            {
                List<Mapping> mappings = BulkUpload.BApp.BApplication.Instance.DataCenter.MappedShareServerMappings;
                List<DWGDBXEngineWrapper.MappedLibraryPathWrapper> mappingPathList =
                    new List<DWGDBXEngineWrapper.MappedLibraryPathWrapper>();
                foreach (Mapping mapping in mappings)
                {
                    DWGDBXEngineWrapper.MappedLibraryPathWrapper map = new DWGDBXEngineWrapper.MappedLibraryPathWrapper()
                                                                            {
                                                                                localUNCPath = mapping.UNCPath,
                                                                                vaultPath = mapping.VaultPath
                                                                            };
                    mappingPathList.Add(map);
                }
                DWGDBXEngineWrapper.MappedLibraryPathWrapper[] mappingPaths = mappingPathList.ToArray();

                string vaultPath = DataCenter.SelectedFolderMapping.NewPhysicalPath;
                // Makes sure the path ends with a backslash, so "C:\Proj\Sub" becomes
                // "C:\Proj\Sub\". An empty srcPath makes Substring throw
                // ArgumentOutOfRangeException here.
                if (@"\" != srcPath.Substring(srcPath.Length - 1, 1))
                    srcPath += @"\";

                // Avoid wrong redirection for the references that have shared naming part.
                pathFromEngine = DWGDBXEngineWrapper.ACADUtility.ComputeDestinationPath(srcPath,
                    BApp.BApplication.Instance.DataCenter.SelectConePath,
                    vaultPath, String.Empty, new DWGDBXEngineWrapper.FileStructureOptionsWrapper(), mappingPaths);

                // An empty engine result is logged as an error and still returned, so callers must
                // handle an empty string.
                if (string.IsNullOrEmpty(pathFromEngine))
                {
                    BApp.BApplication.Instance.LogFile.Log("Get destionation path exist error" + srcPath,
                        Logger.LogLevel.Error);
                }
            }

            return pathFromEngine;
        }

        #endregion Function override
    }
}
