/*
 * Runs the wizard's final validation step on a background thread. It builds a local copy of the
 * scanned folders laid out by the CAD mappings, copies each source file into it, asks the load
 * engines to redirect and validate the copies, and then resolves each file's vault mapping path
 * while a looping progress bar runs. StepIn saves the current root folders, subscribes to progress
 * callbacks and starts the worker; StepBack and Cancel undo the work by restoring the saved
 * folders, reverting file parents, undoing dependency rewrites and deleting the local copy. When
 * two source files land on the same destination path, the first copy wins and dependency data is
 * rewritten to point at it, with enough bookkeeping kept in four dictionaries to reverse that.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Threading;

using System.Windows.Forms;
using Label = System.Windows.Forms.Label;

using BulkUpload.BApp;
using BulkUpload.Model;
using BulkUpload.Utils;
using BulkUpload.Upload;

namespace BulkUpload
{
    /// <summary>
    /// Wizard page whose worker thread shares m_stopCopyAndRedirection and
    /// m_isCopyingAndRedirection with the UI thread; the worker reaches controls only through
    /// CrossThreadAccessControlMgr, Invoke or BeginInvoke.
    /// </summary>
    public sealed class DataFinalValidationControl : WizardControl
    {
        /// <summary>
        /// A single backslash, used both to split local paths and to rebuild folder paths with a
        /// trailing separator.
        /// </summary>
        private const string Separator = "\\";
        private const string FrontSlash = "/";
        /// <summary>
        /// Two backslashes: the prefix that marks a UNC path such as \\server\share\dir.
        /// </summary>
        private const string DoubleSeparator = @"\\";

        /// <summary>
        /// Builds the designer controls, places this page between the vault structure and data
        /// sub-setting steps, and turns the copy animation off until the worker starts.
        /// </summary>
        public DataFinalValidationControl()
        {
            InitializeComponent();
            NavigateStep = WizardStepType.FinalValidation;
            
            NavigatePreviousTarget = WizardStepType.VaultStructure;
            NavigateNextTarget = WizardStepType.DataSubSetting;

            CrossThreadAccessControlMgr.EnableCopyFileProgressAnimation(copyingProgressPictureBox, false);
        }

        #region Wizard implementation

        /// <summary>
        /// Undoes everything StepIn and the worker did, so the previous page sees the scan results
        /// as they were. Dependency rewrites are undone first, then the folder tree saved by StepIn
        /// is put back, then every file's parent links are reset from that tree, and only then is
        /// the local copy deleted. Counters, flags, lookup tables and progress subscriptions are
        /// reset so a later StepIn starts from a clean state.
        /// </summary>
        public override void StepBack(NavigateEventArgs e)
        {
            // Out-of-cone mappings are collected first and removed afterwards, because removing
            // them inside the foreach over CADMappings would invalidate the enumerator.
            IList<Mapping> conifyConflictMappings = new List<Mapping>();
            foreach (Mapping mapping in BApplication.Instance.DataCenter.CADMappings)
            {
                if (mapping.IsOutOfConeMapping)
                {
                    conifyConflictMappings.Add(mapping);
                }
            }

            foreach (Mapping mapping in conifyConflictMappings)
            {
                BApplication.Instance.DataCenter.CADMappings.Remove(mapping);
            }

            // Must run before the folder tree is restored, since it replays the parent lists and
            // dependency entries recorded by ProcessConifyConflictFiles during CopyMappedFiles.
            RestoreConifyConflictData();
            LoadEngines.RecoverFileState();

            // Re-points the file-locations setting at the original project file before its copy
            // under ProjectLocalPath is deleted below.
            SetTempFileLocationsFile();

            BApplication bApp = BApplication.Instance;
            // Replaces the single mapped root that the worker installed with the roots StepIn
            // saved in OriginalRootFolders; that list is then emptied.
            bApp.DataCenter.RootFolders.Clear();
            foreach (RootFolder rootFolder in bApp.DataCenter.OriginalRootFolders)
            {
                bApp.DataCenter.RootFolders.Add(rootFolder);
            }

            bApp.DataCenter.OriginalRootFolders.Clear();

            // Iterates over a snapshot because RemoveFile changes FilesFoundByScan; files with no
            // ParentFolder are not part of any restored folder and are dropped.
            IList<SourceFile> fileList = new List<SourceFile>(bApp.DataCenter.FilesFoundByScan);
            foreach (SourceFile file in fileList)
            {
                if (file.ParentFolder == null)
                {
                    bApp.DataCenter.RemoveFile(file);
                }
            }

            fileList.Clear();

            // CopyMappedFiles moved each copied file under its mapped folder, so the original tree
            // is walked to put ParentFolder back and clear NewParent.
            foreach (SourceFolder folder in bApp.DataCenter.RootFolders)
            {
                RecursiveRevert(folder);
            }

            // A non-null MappedFolder means MapFolders ran, so a local copy may exist. A delete
            // failure is logged and shown, but the rest of the reset still runs.
            if (bApp.DataCenter.MappedFolder != null)
            {
                try
                {
                    DeleteTempResource();
                }
                catch (System.Exception exception)
                {
                    BApplication.Instance.LogFile.Log(exception);
                    MessageBox.Show(WizardController.Instance.MainForm, Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetMessage(exception),
                        GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            bApp.DataCenter.MappedFolder = null;

            copyProgressExControl.Position = 0;
            fileNameLabel.Text = string.Empty;
            fileLocateLabel.Text = string.Empty;

            // m_mapping is only appended to by MapFolders, so it must be emptied here or the next
            // run would process each mapping twice.
            m_mapping.Clear();

            m_bError = false;

            m_physicalPathToMappings.Clear();
            m_mappingToFolder.Clear();
            m_totalFileCount = 0;
            m_currentFileLoc = 0;

            m_isCopyingAndRedirection = false;
            m_stopCopyAndRedirection = false;

            operationLabel.Text = GeneralUtils.ResourceUtil.GetString("IDS_FINALVALIDATION_COPYING_LABEL_TEXT");

            // Unsubscribes the handlers StepIn added; without this a later StepIn would add a
            // second subscription and each callback would arrive twice.
            BApplication.Instance.DataCenter.ProgressCallback.Callback -= DataCenter_FileScanned;
            BApplication.Instance.DataCenter.ProgressCallback.AbortProgressForException -= ProgressCallback_AbortProgressForException;

            // MapFolders attached the project file to the deepest local folder when Inventor files
            // exist; its parent is cleared so it no longer points into the deleted copy.
            if (0 < bApp.DataCenter.InventorFilesCount)
            {
                bApp.VaultContext.DesignInfo.BUUProjectFile.ParentFolder = null;
            }
        }

        /// <summary>
        /// Depth-first walk that makes each file and subfolder point back at the folder that lists
        /// it, and clears NewParent, which CopyMappedFiles had set to the source folder.
        /// </summary>
        private static void RecursiveRevert(SourceFolder folder)
        {
            foreach (SourceFile file in folder.Files)
            {
                file.ParentFolder = folder;
                file.NewParent = null;
            }

            foreach (SourceFolder subFolder in folder.Folders)
            {
                subFolder.Parent = folder;
                RecursiveRevert(subFolder);
            }
        }

        /// <summary>
        /// Deletes the whole tree at ProjectLocalPath, children first, clearing file attributes to
        /// Normal before each delete because File.Delete fails on read-only files. An IOException,
        /// usually a file still open elsewhere, is logged and turned into a BUUException with the
        /// CancelOrBackFailWhenFileIsUsed code; any other exception is logged and rethrown
        /// unchanged. A missing directory is not an error.
        /// </summary>
        private static void DeleteTempResource()
        {
            string destination = BApplication.Instance.VaultContext.DesignInfo.ProjectLocalPath;
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(destination);
                if (directoryInfo.Exists)
                {
                    DirectoryInfo[] directoryInfos = directoryInfo.GetDirectories();
                    foreach (DirectoryInfo subDirectoryInfo in directoryInfos)
                    {
                        DeleteSubDirectory(subDirectoryInfo);
                    }

                    FileInfo[] fileInfos = directoryInfo.GetFiles();
                    foreach (FileInfo fileInfo in fileInfos)
                    {
                        File.SetAttributes(fileInfo.FullName, FileAttributes.Normal);
                        File.Delete(fileInfo.FullName);
                    }

                    // By this point the children are already gone, so the recursive delete only
                    // removes the now-empty root.
                    Directory.Delete(destination, true);
                }
            }
            catch (IOException e)
            {
                BApplication.Instance.LogFile.Log("Deleting temp resource failed:", e);
                throw new BUUException(BUUExceptionCode.CancelOrBackFailWhenFileIsUsed);
            }
            catch (System.Exception e)
            {
                BApplication.Instance.LogFile.Log(e);
                throw;
            }
        }

        /// <summary>
        /// Same depth-first delete as DeleteTempResource, applied to one subdirectory, with the
        /// same mapping of IOException to a BUUException.
        /// </summary>
        private static void DeleteSubDirectory(DirectoryInfo directoryInfo)
        {
            try
            {
                if (directoryInfo.Exists)
                {
                    DirectoryInfo[] directoryInfos = directoryInfo.GetDirectories();
                    foreach (DirectoryInfo subDirectoryInfo in directoryInfos)
                    {
                        DeleteSubDirectory(subDirectoryInfo);
                    }

                    FileInfo[] fileInfos = directoryInfo.GetFiles();
                    foreach (FileInfo fileInfo in fileInfos)
                    {
                        File.SetAttributes(fileInfo.FullName, FileAttributes.Normal);
                        File.Delete(fileInfo.FullName);
                    }

                    Directory.Delete(directoryInfo.FullName, true);
                }

            }
            catch (IOException e)
            {
                BApplication.Instance.LogFile.Log("Deleting temp resource failed:", e);
                throw new BUUException(BUUExceptionCode.CancelOrBackFailWhenFileIsUsed);
            }
            catch (System.Exception e)
            {
                BApplication.Instance.LogFile.Log(e);
                throw;
            }
        }

        /// <summary>
        /// Asks the user to confirm leaving the wizard, and if confirmed stops the worker and
        /// deletes the local copy. Setting e.Cancel to true keeps the wizard open. Setting
        /// e.Handled stops a second prompt if the same event arrives again.
        /// </summary>
        public override void Cancel(NavigateCancelEventArgs e)
        {
            // While the worker is running the prompt warns that copying and redirection are in
            // progress; otherwise a general cancel prompt is shown.
            if (m_isCopyingAndRedirection && !e.Handled)
            {
                string copyAndRedirection = GeneralUtils.ResourceUtil.GetString("IDS_FILES_COPYING_AND_REDIRECTION");
                DialogResult dialogResult = MessageBox.Show(WizardController.Instance.MainForm, copyAndRedirection,
                    GeneralUtils.ResourceUtil.GetString("IDS_WARNINGDIALOG_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                
                if (DialogResult.Yes == dialogResult)
                {
                    // The worker checks this flag between files and after each phase, so it stops
                    // at the next check rather than at once.
                    m_stopCopyAndRedirection = true;

                    // Pumps UI messages while waiting: the worker's UpdateProgress uses a blocking
                    // Invoke, so a plain Join on the UI thread could wait forever for a thread
                    // that is itself waiting on the UI.
                    while (m_copyRedirectThread.IsAlive)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }

                    e.Cancel = false;
                    e.Handled = true;
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }
            else if (!e.Handled)
            {
                string msg = GeneralUtils.ResourceUtil.GetString("IDS_INFORM_IF_CANCEL");
                DialogResult dialogResult = MessageBox.Show(WizardController.Instance.MainForm, msg,
                    GeneralUtils.ResourceUtil.GetString("IDS_WARNINGDIALOG_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (DialogResult.Yes == dialogResult)
                {
                    e.Cancel = false;
                    e.Handled = true;
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Runs only after the user confirms, because every refusal path returns above.
            SetTempFileLocationsFile();

            if (null != BApplication.Instance.DataCenter.MappedFolder)
            {
                try
                {
                    DeleteTempResource();
                }
                catch (System.Exception exception)
                {
                    BApplication.Instance.LogFile.Log(exception);
                    MessageBox.Show(WizardController.Instance.MainForm, exception.Message,
                        GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Makes the current project file the active file-locations file by setting it on a new
        /// ApprenticeServerComponentClass COM object and then releasing that object. Nothing
        /// happens when there is no project file or its path does not exist on disk.
        /// </summary>
        private static void SetTempFileLocationsFile()
        {
            if (null == BApplication.Instance.DataCenter.ProjectFile)
            {
                return;
            }

            string projectFilePath = BApplication.Instance.DataCenter.ProjectFile.FullPath;
            if (!File.Exists(projectFilePath))
            {
                return;
            }

            Inventor.ApprenticeServerComponentClass apprenticeServer = new Inventor.ApprenticeServerComponentClass();
            apprenticeServer.FileLocations.FileLocationsFile = projectFilePath;
            Marshal.ReleaseComObject(apprenticeServer);
        }

        /// <summary>
        /// Changes the filelist so there are no overlaps in destination paths between original files
        /// </summary>
        /// <param name="copiedFile"> file that was copied to destination path first </param>
        /// <param name="duplicateFile"> file that would be copied to destination path next </param>
        private void ProcessConifyConflictFiles(SourceFile copiedFile, SourceFile duplicateFile)
        {
            // Called when duplicateFile's destination path already holds copiedFile. Every parent
            // of the duplicate is re-pointed at the copied file in the dependency data, the
            // parents are merged into copiedFile's entry in FileToParentFiles, and the duplicate's
            // entry is removed. Example: if the duplicate has parents P1 and P2 and the copied
            // file already has P1, then P2 is added to the copied file's list and recorded in
            // m_copiedConflictFileToNewParentFileList. If the duplicate has no parent entry
            // nothing changes.
            Dictionary<SourceFile, List<SourceFile>> fileParentFiles = BApplication.Instance.DataCenter.FileToParentFiles;
            List<SourceFile> duplicateFilesParents;

            if (fileParentFiles.TryGetValue(duplicateFile, out duplicateFilesParents))
            {
                foreach (SourceFile parentFile in duplicateFilesParents)
                {
                    // The parent is passed as both root and parent so the rewrite starts in the
                    // parent's own dependency data and then climbs to its ancestors.
                    ReplaceDuplicateFileInDependencyDataWithCopiedFile(parentFile, parentFile, duplicateFile, copiedFile);
                }

                // Keeps the duplicate's parent list so RestoreConifyConflictData can add it back
                // to FileToParentFiles.
                if (!m_duplicateFileToParentFileList.ContainsKey(duplicateFile))
                {
                    m_duplicateFileToParentFileList.Add(duplicateFile, duplicateFilesParents);
                }

                List<SourceFile> copiedFileParents;
                if (fileParentFiles.TryGetValue(copiedFile, out copiedFileParents))
                {
                    foreach (SourceFile parentFile in duplicateFilesParents)
                    {
                        //new parent could not exist before, so we need to check
                        if (!copiedFileParents.Contains(parentFile))
                        {
                            // the duplicate file was added to the parents files of the copied file
                            copiedFileParents.Add(parentFile);
                            List<SourceFile> newParentFilesList;
                            if (!m_copiedConflictFileToNewParentFileList.TryGetValue(copiedFile, out newParentFilesList))
                            {
                                newParentFilesList = new List<SourceFile>();
                                m_copiedConflictFileToNewParentFileList.Add(copiedFile, newParentFilesList);
                            }


                            if (!newParentFilesList.Contains(parentFile))
                            {
                                newParentFilesList.Add(parentFile);
                            }
                        }
                    }

                }
                else
                {
                    // The copied file had no parents yet, so it takes a copy of the duplicate's
                    // list; that same list is recorded as entirely new so restore can remove the
                    // whole entry.
                    copiedFileParents = new List<SourceFile>(duplicateFilesParents);
                    fileParentFiles.Add(copiedFile, copiedFileParents);
                    m_copiedConflictFileToNewParentFileList.Add(copiedFile, copiedFileParents);
                }

                // Removed last, after its parent list has been both read and stored for restore.
                fileParentFiles.Remove(duplicateFile);
            }
        }

        /// <summary>
        ///  Traverses the dependencies of the rootfile after a copied file has replace a duplicate file
        ///  In the case that the parent file is also the rootfile, the dependency data that needs to be saved
        ///  is added and changed.
        /// </summary>
        /// <param name="rootFile"> the root file that is used for traversal </param>
        /// <param name="parentFile"> the parent of duplicate/copied file changed dependency </param>
        /// <param name="duplicateFile"> the file that was overwritten </param>
        /// <param name="copiedFile"> the file that overwrite the duplicate file </param>
        private void ReplaceDuplicateFileInDependencyDataWithCopiedFile(SourceFile rootFile, SourceFile parentFile, SourceFile duplicateFile, SourceFile copiedFile)
        {
            // Works on rootFile's dependency data and the immediate child dependencies of
            // parentFile inside it. The dependency on the duplicate is recorded for undo, removed
            // along with all of the duplicate's descendants, and, when no dependency on the copied
            // file exists, replaced by a clone that points at copiedFile and brings in the copied
            // file's descendants. The call then repeats for each parent of rootFile, so every
            // ancestor's data is updated too.
            Dependencies dependencies = BApplication.Instance.DataCenter.GetDependencyData(rootFile).Dependencies;
            IList<ChildDependency> childDependencies = dependencies.GetImmediateChildDependencies(parentFile);
            ChildDependency childDependencyOfDuplicate = null;
            ChildDependency childDependencyOfCopiedFile = null;

            foreach (ChildDependency childDependency in childDependencies)
            {
                if (duplicateFile == childDependency.DependentFile)
                {
                    childDependencyOfDuplicate = childDependency;
                }
                else if (copiedFile == childDependency.DependentFile)
                {
                    childDependencyOfCopiedFile = childDependency;
                }
            }

            // The duplicate's dependency is recorded before it is removed; if no such dependency
            // was found, a null is recorded.
            AppendPairToTwoLevelHashtable(rootFile, parentFile, childDependencyOfDuplicate, m_rootFileToDuplicateFileDependencies);
            // this doesn't remove anything if the childDependencyOfDuplicate is null
            dependencies.RemoveDependency(rootFile, parentFile, childDependencyOfDuplicate);
            RemoveChildDependencyDataFromParent(rootFile, duplicateFile);

            // When parentFile already depends on the copied file, nothing is added, so the parent
            // keeps one dependency rather than two for the same file.
            if (childDependencyOfCopiedFile == null)
            {
                if (childDependencyOfDuplicate is InventorDependency)
                {
                    InventorDependency inventorDuplicateDependency = childDependencyOfDuplicate as InventorDependency;
                    // The clone keeps every stored attribute of the duplicate's dependency and
                    // changes only the dependent file.
                    childDependencyOfCopiedFile = new InventorDependency(copiedFile, inventorDuplicateDependency.LastSavedFullPath,
                        inventorDuplicateDependency.OldPath, inventorDuplicateDependency.RelativePath, inventorDuplicateDependency.Status,
                        inventorDuplicateDependency.Index, inventorDuplicateDependency.Type, inventorDuplicateDependency.Alias,
                        inventorDuplicateDependency.LinkType);
                }
                else
                {
                    AcadDependency acadDependency = childDependencyOfDuplicate as AcadDependency;
                    childDependencyOfCopiedFile = new AcadDependency(copiedFile, childDependencyOfDuplicate.LastSavedFullPath, acadDependency.Status);
                }

                // Lets the rest of the program find the duplicate file that this new dependency
                // stands in for.
                BApplication.Instance.DataCenter.ConifyConflictChildDependencyToDuplicateFile.Add(childDependencyOfCopiedFile, duplicateFile);
                // Recorded so RestoreConifyConflictData can remove exactly the dependencies added
                // here.
                AppendPairToTwoLevelHashtable(rootFile, parentFile, childDependencyOfCopiedFile, m_rootFileToNewCopiedFileDependencies);


                dependencies.AddDependency(parentFile, childDependencyOfCopiedFile);
                AppendChildDependencyDataToParent(rootFile, copiedFile);
            }

            // The recursion climbs through FileToParentFiles and stops at files that have no
            // parent entry.
            List<SourceFile> parentFiles;
            if (BApplication.Instance.DataCenter.FileToParentFiles.TryGetValue(rootFile, out parentFiles))
            {
                foreach (SourceFile parentOfRootFile in parentFiles)
                {
                    ReplaceDuplicateFileInDependencyDataWithCopiedFile(parentOfRootFile, parentFile, duplicateFile, copiedFile);
                }
            }
        }

        /// <summary>
        /// Specialized method for the equivalent operation in Java of: add(A, B, C);
        /// Used for the HashTable of HashTable structure
        /// </summary>
        /// <param name="key"> A </param>
        /// <param name="valueTableKey"> B </param>
        /// <param name="valueTableValue"> C </param>
        /// <param name="twoLevelTable"> name of the Hash of Hashes </param>
        private static void AppendPairToTwoLevelHashtable(SourceFile key, SourceFile valueTableKey, ChildDependency valueTableValue,
            IDictionary<SourceFile, Dictionary<SourceFile, List<ChildDependency>>> twoLevelTable)
        {
            // Adds valueTableValue under twoLevelTable[key][valueTableKey], creating the inner
            // dictionary and the list when they are missing. A value already in the list is not
            // added again. Example: adding (R, P, d1) and then (R, P, d1) again leaves a single d1
            // in the list for P under R.
            Dictionary<SourceFile, List<ChildDependency>> valueTable;

            if (twoLevelTable.TryGetValue(key, out valueTable))
            {
                List<ChildDependency> childDependencies;
                if (valueTable.TryGetValue(valueTableKey, out childDependencies))
                {
                    if (!childDependencies.Contains(valueTableValue))
                    {
                        childDependencies.Add(valueTableValue);
                    }
                }
                else
                {
                    childDependencies = new List<ChildDependency> {valueTableValue};
                    valueTable.Add(valueTableKey, childDependencies);
                }
            }
            else
            {
                valueTable = new Dictionary<SourceFile, List<ChildDependency>>();
                List<ChildDependency> childDependencies = new List<ChildDependency> {valueTableValue};
                valueTable.Add(valueTableKey, childDependencies);
                twoLevelTable.Add(key, valueTable);
            }
        }

        /// <summary>
        /// Removes all descendant dependency data of the childFile from the parent file, recursively
        /// </summary>
        /// <param name="parentFile"> the parent file </param>
        /// <param name="childFile"> initial child file </param>
        private static void RemoveChildDependencyDataFromParent(SourceFile parentFile, SourceFile childFile)
        {
            // For each immediate child dependency that childFile's own dependency data lists for
            // childFile, the dependency is removed from parentFile's data and the walk continues
            // into that dependent file. The walk stops at files with no dependency data or no
            // child entry.
            CADDependencyData topLevelData = BApplication.Instance.DataCenter.GetDependencyData(parentFile);
            CADDependencyData childData = BApplication.Instance.DataCenter.GetDependencyData(childFile);

            if (childData != null)
            {
                List<ChildDependency> childDependencies;

                if (childData.Dependencies.ParentFileToChildDependencies.TryGetValue(childFile, out childDependencies))
                {
                    foreach (ChildDependency childDependency in childDependencies)
                    {
                        topLevelData.Dependencies.RemoveDependency(parentFile, childFile, childDependency);
                        RemoveChildDependencyDataFromParent(parentFile, childDependency.DependentFile);
                    }
                }
            }
        }

        /// <summary>
        /// Appends the parent and all the parents of the ancestors of the child with the dependency of the child
        /// This also takes into consideration the unique dependencies for the root file
        /// </summary>
        /// <param name="parentFile"> the parent file </param>
        /// <param name="childFile"> initial child file </param>
        private static void AppendChildDependencyDataToParent(SourceFile parentFile, SourceFile childFile)
        {
            // Mirror of RemoveChildDependencyDataFromParent: copies each child dependency of
            // childFile, taken from childFile's own data, into parentFile's data under childFile,
            // then descends into each dependent file.
            CADDependencyData topLevelData = BApplication.Instance.DataCenter.GetDependencyData(parentFile);
            CADDependencyData childData = BApplication.Instance.DataCenter.GetDependencyData(childFile);

            if (childData != null)
            {
                List<ChildDependency> childDependencies;

                if (childData.Dependencies.ParentFileToChildDependencies.TryGetValue(childFile, out childDependencies))
                {
                    foreach (ChildDependency childDependency in childDependencies)
                    {
                        topLevelData.Dependencies.AddDependency(childFile, childDependency);
                        AppendChildDependencyDataToParent(parentFile, childDependency.DependentFile);
                    }
                }
            }
        }

        /// <summary>
        /// Restores the dependency data to before when the conificy conflict function ran
        /// This includes all the changes made in the previous function and in particular what is stored in the
        /// m_rootFileToDuplicateFileDependencies and m_rootFileToNewCopiedFileDependencies 2 level hashtable structure
        /// </summary>
        private void RestoreConifyConflictData()
        {
            // Puts back each duplicate's parent list. Its key was removed by
            // ProcessConifyConflictFiles, so Add does not find it already present.
            foreach (SourceFile key in m_duplicateFileToParentFileList.Keys)
            {
                List<SourceFile> value = m_duplicateFileToParentFileList[key];
                BApplication.Instance.DataCenter.FileToParentFiles.Add(key, value);
            }

            // Undoes the parent merge for each copied file.
            foreach (SourceFile key in m_copiedConflictFileToNewParentFileList.Keys)
            {
                List<SourceFile> newParentList = m_copiedConflictFileToNewParentFileList[key];
                List<SourceFile> parentList;
                BApplication.Instance.DataCenter.FileToParentFiles.TryGetValue(key, out parentList);

                // Equal counts mean every parent of the copied file was added by conflict
                // processing, so the whole entry goes; otherwise only the added parents are taken
                // out.
                if (newParentList.Count == parentList.Count)
                {
                    BApplication.Instance.DataCenter.FileToParentFiles.Remove(key);
                }
                else
                {
                    foreach (SourceFile removedParent in newParentList)
                    {
                        parentList.Remove(removedParent);
                    }
                }
            }

            // Dependencies added for copied files are removed before the duplicates' dependencies
            // are added back, so each root ends with the dependency set it had before the copy.
            foreach (SourceFile rootFile in m_rootFileToNewCopiedFileDependencies.Keys)
            {
                CADDependencyData dependencyData = BApplication.Instance.DataCenter.GetDependencyData(rootFile);
                Dictionary<SourceFile, List<ChildDependency>> valueTable = m_rootFileToNewCopiedFileDependencies[rootFile];

                foreach (SourceFile parentFile in valueTable.Keys)
                {
                    foreach (ChildDependency childDependency in valueTable[parentFile])
                    {
                        dependencyData.Dependencies.RemoveDependency(rootFile, parentFile, childDependency);
                        RemoveChildDependencyDataFromParent(rootFile, childDependency.DependentFile);
                    }
                }
            }


            foreach (SourceFile rootFile in m_rootFileToDuplicateFileDependencies.Keys)
            {
                CADDependencyData dependencyData = BApplication.Instance.DataCenter.GetDependencyData(rootFile);
                Dictionary<SourceFile, List<ChildDependency>> valueTable = m_rootFileToDuplicateFileDependencies[rootFile];

                foreach (SourceFile parentFile in valueTable.Keys)
                {
                    foreach (ChildDependency childDependency in valueTable[parentFile])
                    {
                        dependencyData.Dependencies.AddDependency(parentFile, childDependency);
                        AppendChildDependencyDataToParent(rootFile, childDependency.DependentFile);
                    }
                }
            }

            // Clears all undo records, plus the DataCenter lists filled during copying, so a later
            // run starts empty.
            m_destinationPathToCopiedFile.Clear();
            m_duplicateFileToParentFileList.Clear();
            m_copiedConflictFileToNewParentFileList.Clear();
            m_rootFileToDuplicateFileDependencies.Clear();
            m_rootFileToNewCopiedFileDependencies.Clear();
            
            BApplication.Instance.DataCenter.ConifyConflictFileList.Clear();
            BApplication.Instance.DataCenter.ConifyConflictChildDependencyToDuplicateFile.Clear();
        }

        #endregion

        #region methods

        /// <summary>
        /// Copies every file of the mapped tree to its place under the local root, one folder at a
        /// time with subfolders first. Each file is copied from its source path to
        /// NewParent.FullPath plus its name, and then moved into the mapped tree by swapping
        /// ParentFolder and NewParent. The first file that reaches a destination path is copied;
        /// later files that would reach the same path are treated as duplicates and are not copied.
        /// </summary>
        private void CopyMappedFiles(SourceFolder folder)
        {
            foreach (SourceFolder subFolder in folder.Folders)
            {
                CopyMappedFiles(subFolder);
            }

            List<SourceFile> duplicateList = null;

            foreach (SourceFile file in folder.Files)
            {
                // Project files are skipped here; the worker copies the project file itself before
                // the mapped tree is built.
                if (SourceFile.DocumentType.EnumTypeInventorProject == file.Type)
                {
                    continue;
                }

                // Stops the loop for this folder when a stop was requested; a parent folder's loop
                // checks the same flag for its own files.
                if (m_stopCopyAndRedirection)
                {
                    break;
                }

                string newFile = string.Empty;

                try
                {
                    newFile = file.NewParent.FullPath + file.Name;
                    UpdateProgress(file, newFile);

                    // Creates the full destination folder chain; it does nothing when the folders
                    // already exist.
                    Directory.CreateDirectory(file.NewParent.FullPath);

                    // A read-only file already at the destination would make the overwriting
                    // File.Copy fail, so its attributes are reset first.
                    if (File.Exists(newFile))
                    {
                        FileInfo infoFile = new FileInfo(newFile);
                        if (((int)FileAttributes.ReadOnly & (int)infoFile.Attributes) == (int)FileAttributes.ReadOnly)
                        {
                            infoFile.Attributes = FileAttributes.Archive;
                        }
                    }

                    SourceFile duplicateFile;
                    // This ensures that there is only one source file that copies to a particular destination
                    if (!m_destinationPathToCopiedFile.TryGetValue(newFile.ToLower(), out duplicateFile))
                    {
                        m_destinationPathToCopiedFile.Add(newFile.ToLower(), file);
                        File.Copy(file.FullPath, newFile, true);
                    }
                    // this ensures that is not about the file not being copied 
                    else if (file != duplicateFile)
                    {
                        if (duplicateList == null)
                        {
                            duplicateList = new List<SourceFile>();
                        }

                        // Duplicates are collected and removed from folder.Files after the loop,
                        // since changing the list during its foreach would throw.
                        duplicateList.Add(file);

                        BApplication.Instance.DataCenter.ConifyConflictFileList.Add(file);
                        ProcessConifyConflictFiles(duplicateFile, file);
                    }

                    /* set the attribute again because the original file may be read-only */
                    FileInfo newInfoFile = new FileInfo(newFile);
                    if (((int)FileAttributes.ReadOnly & (int)newInfoFile.Attributes) == (int)FileAttributes.ReadOnly)
                    {
                        newInfoFile.Attributes = FileAttributes.Archive;
                    }

                }
                catch (System.Exception e)
                {
                   
                    // The paths are logged for diagnosis and the exception is rethrown, so one
                    // failed copy stops the whole copy phase.
                    string msg = "Copyed file full path:" + file.FullPath + "  New file full path:" + newFile;
                    BApplication.Instance.LogFile.Log(msg, e);
                    throw;
                }

                // After the swap ParentFolder is the mapped folder and NewParent holds the source
                // folder.
                if (file.NewParent != null)
                {
                    SourceFolder oldFolder = file.ParentFolder;
                    file.ParentFolder = file.NewParent;
                    file.NewParent = oldFolder;
                }
            }

            // remove the files that don't need copying from the folder's file list
            if (duplicateList != null)
            {
                foreach (SourceFile file in duplicateList)
                {
                    folder.Files.Remove(file);
                }
            }
        }

        /// <summary>
        /// Assigns each file of a source folder, and of its subfolders, a NewParent in the mapped
        /// tree and adds it to that folder's file list. A folder whose path equals a mapping's
        /// physical path takes its own mappings, one Inventor-type, one Acad-type and any
        /// work-folder mapping; otherwise each file looks up the nearest ancestor folder with a
        /// matching mapping. Mappings found this way are passed down to subfolders so they need not
        /// search again.
        /// </summary>
        private void BuildMappedTree(SourceFolder folder, Mapping inventorMapping, Mapping acadMapping, Mapping workFolderMapping)
        {
            bool folderMapped = false;
            string path = folder.FullPath.ToLower();
            Mapping mapping = null;
            // The keys were built by MapFolders as lowercased paths ending in a backslash, so this
            // match relies on folder.FullPath having the same trailing separator.
            if (m_physicalPathToMappings.ContainsKey(path))
            {
                folderMapped = true;
                List<Mapping> mappings = m_physicalPathToMappings[path];

                inventorMapping = null;
                acadMapping = null;
                foreach (Mapping map in mappings)
                {
                    if (map.IsInventorMapping && inventorMapping == null)
                    {
                        inventorMapping = map;
                    }
                    else if (map.IsAcadMapping && acadMapping == null)
                    {
                        acadMapping = map;
                    }
                    else if (Mapping.MappingType.WorkFolder == map.Type)
                    {
                        workFolderMapping = map;
                    }
                }
            }

            foreach (SourceFile file in folder.Files)
            {
                // && binds tighter than ||, so the reference and settings checks apply only to
                // unknown-type files. Every listed Inventor type and the drawing type take the
                // Inventor branch regardless of those checks.
                if ((SourceFile.DocumentType.EnumTypeInventorPart == file.Type) || (SourceFile.DocumentType.EnumTypeInventorAssembly == file.Type) ||
                    (SourceFile.DocumentType.EnumTypeInventorDrawing == file.Type) || (SourceFile.DocumentType.EnumTypeInventorPresentation == file.Type) ||
                    (SourceFile.DocumentType.EnumTypeEverestDwg == file.Type) || (SourceFile.DocumentType.EnumTypeUnknown == file.Type) &&
                    (!DataCenter.IsFileReferencedByAcadFile(file) && (0 < BApplication.Instance.DataCenter.InventorFilesCount || !Settings.Instance.UnknownFileToMSS)))
                {
                    if (null != inventorMapping)
                    {
                        mapping = inventorMapping;
                    }
                    else
                    {
                        // Once a file needs an inherited mapping, the rest of this folder's files
                        // are placed under relative subfolders instead of directly in the mapped
                        // folder.
                        folderMapped = false;
                        mapping = GetMatchedMappingForFile(file, true);

                        if (null == mapping)
                        {
                            // When no ancestor matches, the work-folder mapping is used, then the
                            // DataCenter's selected folder mapping.
                            mapping = (null != workFolderMapping) ? workFolderMapping : BApplication.Instance.DataCenter.SelectedFolderMapping;
                        }
                        else if (mapping.IsInventorMapping)
                        {
                            inventorMapping = mapping;
                        }
                    }
                }
                else
                {
                    if (null != acadMapping)
                    {
                        mapping = acadMapping;
                    }
                    else
                    {
                        folderMapped = false;
                        mapping = GetMatchedMappingForFile(file, false);

                        if (null == mapping)
                        {
                            mapping = (null != workFolderMapping) ? workFolderMapping : BApplication.Instance.DataCenter.SelectedFolderMapping;
                        }
                        else if (mapping.IsAcadMapping)
                        {
                            acadMapping = mapping;
                        }
                    }
                }

                // Checked before the project-file skip, so an unresolved mapping fails the build
                // even for a project file.
                if (null == mapping)
                {
                    BApplication.Instance.LogFile.Log("Get mapping fails", Logger.LogLevel.Level1);
                    throw new System.Exception("Get mapping fails");
                }

                // A project file gets a mapping but is not placed; MapFolders already put the
                // project file in the local root.
                if (SourceFile.DocumentType.EnumTypeInventorProject == file.Type)
                {
                    continue;
                }

                if (folderMapped)
                {
                    SourceFolder mappedFolder;
                    m_mappingToFolder.TryGetValue(mapping, out mappedFolder);
                    file.NewParent = mappedFolder;
                    mappedFolder.Files.Add(file);
                }
                else
                {
                    // Rebuilds the source folder's path relative to the mapping's physical path
                    // under the mapped folder. Example: a mapping of C:\Data\ and a source folder
                    // C:\Data\Sub\Deep\ give the segments Sub and Deep, which are found or created
                    // under the mapped folder.
                    string mappingTypePath = mapping.PhysicalPath;
                    string[] directories = null;

                    if (folder.FullPath.Length >= mappingTypePath.Length)
                    {
                        directories = folder.FullPath.Substring(mappingTypePath.Length).Split(DataCenter.Separator);
                    }
                    SourceFolder mappedFolder;
                    m_mappingToFolder.TryGetValue(mapping, out mappedFolder);
                    // A null result means no non-empty segment remained, and the file goes
                    // directly into the mapped folder.
                    SourceFolder tempFolder = (null != directories) ? AppendDirectoriesToMappedFolder(mappedFolder, directories) : null;
                    if (null != tempFolder)
                    {
                        file.NewParent = tempFolder;
                        tempFolder.Files.Add(file);
                    }
                    else
                    {
                        file.NewParent = mappedFolder;
                        mappedFolder.Files.Add(file);
                    }
                }

            }
            // Subfolders receive this folder's resolved mappings, so for example an Inventor
            // mapping found by search here is reused below without searching again.
            foreach (SourceFolder subFolder in folder.Folders)
            {
                BuildMappedTree(subFolder, inventorMapping, acadMapping, workFolderMapping);
            }
        }

        /// <summary>
        /// Starts the ancestor search for a mapping at the file's current parent folder.
        /// </summary>
        private static Mapping GetMatchedMappingForFile(SourceFile file, bool isInventorMapping)
        {
            return GetMatchedMappingForFolder(file.ParentFolder, isInventorMapping);
        }

        /// <summary>
        /// Returns the first mapping in CADMappings, ignoring out-of-cone ones, whose type matches
        /// the request and whose physical path, given a trailing slash, equals the folder's path
        /// without regard to case. If none matches, the same search runs on the parent folder, and
        /// null comes back once the root is passed without a match.
        /// </summary>
        private static Mapping GetMatchedMappingForFolder(SourceFolder folder, bool isInventorMapping)
        {
            Mapping mapping = null;
            foreach (Mapping tempMapping in BApplication.Instance.DataCenter.CADMappings)
            {
                string mappingPhysicalPath = SourceFolder.AppendFolderSlash(tempMapping.PhysicalPath);
                if (!tempMapping.IsOutOfConeMapping)
                {
                    if ((isInventorMapping && tempMapping.IsInventorMapping) || (!isInventorMapping && tempMapping.IsAcadMapping))
                    {
                        if (folder.FullPath.ToLower() == mappingPhysicalPath.ToLower())
                        {
                            mapping = tempMapping;
                            break;
                        }
                    }
                }
            }

            if (null == mapping)
            {
                SourceFolder parent = folder.Parent;

                if (null != parent)
                {
                    mapping = GetMatchedMappingForFolder(parent, isInventorMapping);
                }
            }

            return mapping;
        }

        /// <summary>
        /// Builds the empty local folder tree under m_tempPath, stores its root as
        /// DataCenter.MappedFolder, and links each non-nested mapping to a folder in it. Example:
        /// C:\Work\Proj yields root C:\ with Work and Proj beneath it, and \\srv\share\Proj yields
        /// root \\srv\share\ with Proj beneath it. The deepest folder created becomes the base
        /// under which each mapping's vault path is appended.
        /// </summary>
        private void MapFolders()
        {
            BApplication bApp = BApplication.Instance;
            char[] directorySeparators = { char.Parse(Separator), char.Parse(FrontSlash) };
            string[] directories = null;
            RootFolder newParentMappedFolder;
            int index;

            // For a UNC path the server and share together form the root, so the walk starts at
            // the third segment instead of the second.
            if (m_tempPath.StartsWith(DoubleSeparator))
            {
                directories = m_tempPath.Substring(2).Split(directorySeparators);
                newParentMappedFolder = new RootFolder(DoubleSeparator + directories[0] + Separator + directories[1] + Separator);
                index = 2;
            }
            else
            {
                directories = m_tempPath.Split(directorySeparators);
                newParentMappedFolder = new RootFolder(directories[0] + Separator);
                index = 1;
            }

            bApp.DataCenter.MappedFolder = newParentMappedFolder;

            SourceFolder currentFolder = newParentMappedFolder;

            for (int i = index; i < directories.Length; i++)
            {
                // A trailing separator leaves an empty last segment; the walk stops there.
                if (string.IsNullOrEmpty(directories[i]))
                {
                    break;
                }

                SourceFolder subFolder = new SourceFolder(directories[i]);

                currentFolder.Folders.Add(subFolder);
                subFolder.Parent = currentFolder;

                currentFolder = subFolder;
            }

            // The project file is attached to the deepest local folder only when there are
            // Inventor files.
            if (0 < bApp.DataCenter.InventorFilesCount)
            {
                IPJFile ipjFile = bApp.VaultContext.DesignInfo.BUUProjectFile as IPJFile;
                currentFolder.AddFile(ipjFile);
                ipjFile.ParentFolder = currentFolder;
            }

            foreach (Mapping mapping in bApp.DataCenter.CADMappings)
            {
                // Nested mappings are left out; their files still receive an enclosing mapping
                // later in BuildMappedTree.
                if (false == mapping.NestedMapping)
                {
                    m_mapping.Add(mapping);
                }
            }

            foreach (Mapping mapping in m_mapping)
            {
                SourceFolder vaultMappedFolder = currentFolder;
                SourceFolder mappedFolder;
                // A vault path one character long or shorter maps to the local base folder itself;
                // longer paths drop their first two characters and the rest is found or created as
                // subfolders under the base.
                if (1 < mapping.VaultPath.Length)
                {
                    directories = ((1 < mapping.VaultPath.Length) ? mapping.VaultPath.Substring(2) : mapping.VaultPath).Split(directorySeparators);
                    mappedFolder = AppendDirectoriesToMappedFolder(vaultMappedFolder, directories);
                }

                else
                {
                    mappedFolder = vaultMappedFolder;
                }

                string path;

                // Physical paths are normalized to lowercase with a trailing backslash so
                // BuildMappedTree can look them up by folder path.
                if (mapping.PhysicalPath.EndsWith(Separator))
                {
                    path = mapping.PhysicalPath.ToLower();
                }
                else
                {
                    path = mapping.PhysicalPath.ToLower() + Separator.ToLower();
                }

                List<Mapping> mappings;
                // Several mappings may share one physical path; they share a key here, and each
                // one is linked to its own mapped folder.
                if (!m_physicalPathToMappings.ContainsKey(path))
                {
                    mappings = new List<Mapping> { mapping };
                    m_physicalPathToMappings.Add(path, mappings);
                    m_mappingToFolder.Add(mapping, mappedFolder);
                }
                else
                {
                    mappings = m_physicalPathToMappings[path];
                    if (!mappings.Contains(mapping))
                    {
                        mappings.Add(mapping);
                        m_mappingToFolder.Add(mapping, mappedFolder);
                    }
                }
            }
        }

        /// <summary>
        /// Walks down from mappedFolder one segment at a time, reusing a subfolder whose name
        /// matches without regard to case and creating it otherwise; empty segments are skipped.
        /// Returns the deepest folder reached, or null when no segment was non-empty.
        /// </summary>
        private static SourceFolder AppendDirectoriesToMappedFolder(SourceFolder mappedFolder, IEnumerable<string> directories)
        {
            SourceFolder tempFolder = null;
            foreach (string directory in directories)
            {
                if (!string.IsNullOrEmpty(directory))
                {
                    tempFolder = null;
                    foreach (SourceFolder subFolder in mappedFolder.Folders)
                    {
                        if (subFolder.Name.ToLower() == directory.ToLower())
                        {
                            tempFolder = subFolder;
                            mappedFolder = tempFolder;
                            break;
                        }
                    }

                    if (null == tempFolder)
                    {
                        tempFolder = new SourceFolder(directory);
                        mappedFolder.Folders.Add(tempFolder);
                        tempFolder.Parent = mappedFolder;
                        mappedFolder = tempFolder;
                    }
                }
            }

            return tempFolder;
        }

     

        /// <summary>
        /// Worker-thread body started by StepIn. In order it checks memory and free disk space,
        /// copies the project file, builds and fills the local mapped tree, redirects references,
        /// makes the mapped root the only root folder, validates, and finally resolves vault
        /// mapping paths. Any failure shows a message, sets m_bError and leaves only Previous
        /// enabled; Next is re-enabled only when every phase succeeds. The copy animation is turned
        /// off on every exit.
        /// </summary>
        private void StartCopyRedirection()
        {
            try
            {
                CrossThreadAccessControlMgr.EnableCopyFileProgressAnimation(copyingProgressPictureBox, true);
                CrossThreadAccessControlMgr.EnableNavigatePrevious(this, false);
                CrossThreadAccessControlMgr.EnableNavigateNext(this, false);

                // A mapped folder already present means an earlier run built the local tree, so
                // nothing is redone.
                if (null != BApplication.Instance.DataCenter.MappedFolder)
                {
                    return;
                }

                BApplication bApp = BApplication.Instance;
                DesignInfo designInfo = bApp.VaultContext.DesignInfo;

                if (!LogUtil.IgnoreMemoryWarning)
                {
                    // Cancel aborts the run with an error; OK suppresses this check for the rest
                    // of the session.
                    DialogResult dialogResult = LogUtil.LogMemory();
                    if (dialogResult == DialogResult.Cancel)
                    {
                        m_bError = true;
                        return;
                    }
                    if (dialogResult == DialogResult.OK)
                    {
                        LogUtil.IgnoreMemoryWarning = true;
                    }
                }

                m_tempPath = designInfo.ProjectLocalPath;

                //Check for enough space on destination
                long totalFileSize = 0;
                // Sums the sizes of all dependent files; a missing source file aborts the run
                // before anything is copied.
                foreach (SourceFile file in bApp.DataCenter.CADDependentFiles)
                {
                    if (File.Exists(file.FullPath))
                    {
                        FileInfo fileInfo = new FileInfo(file.FullPath);
                        totalFileSize += fileInfo.Length;
                    }
                    else
                    {
                        throw new BUUException(BUUExceptionCode.CanNotFindUserSourceFileToCopy);
                    }
                }
                // The free-space check applies only to local drives: the first two characters of
                // the path, for example C:, select the disk in the WMI Win32_LogicalDisk query.
                // UNC paths skip the check.
                if (!m_tempPath.StartsWith(DoubleSeparator))
                {
                    ManagementObject temp = new ManagementObject("Win32_LogicalDisk.DeviceID='" + m_tempPath.Substring(0, 2) + "'");
                    ulong freeSpace = (ulong)temp.GetPropertyValue("FreeSpace");
                    if (freeSpace < (ulong)totalFileSize)
                    {
                        string notEnoughSpace = GeneralUtils.ResourceUtil.GetString("IDS_NOT_ENOUGH_FREE_SPACE_ERROR");
                        string error = GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION");
                        CrossThreadAccessControlMgr.PopupErrorMessageBox(this, notEnoughSpace, error);

                        CrossThreadAccessControlMgr.EnableNavigatePrevious(this, true);
                        CrossThreadAccessControlMgr.FocuseNavigatePrevious(WizardController.Instance.WizardForm);
                        m_bError = true;
                        return;
                    }
                }

                IPJFile iPJFile = designInfo.BUUProjectFile as IPJFile;
                if (null != iPJFile)
                {
                    Directory.CreateDirectory(m_tempPath);
                    // Read-only attributes are reset on both the temp copy and the destination
                    // copy so the overwriting File.Copy below cannot fail on them.
                    if (File.Exists(BApplication.TempPath + iPJFile.Name))
                    {
                        FileInfo infoTempFile = new FileInfo(BApplication.TempPath + iPJFile.Name);
                        if (((int)FileAttributes.ReadOnly & (int)infoTempFile.Attributes) == (int)FileAttributes.ReadOnly)
                        {
                            infoTempFile.Attributes = FileAttributes.Archive;
                        }
                    }

                    if (File.Exists(m_tempPath + Separator + iPJFile.Name))
                    {
                        FileInfo infoTempFile = new FileInfo(m_tempPath + Separator + iPJFile.Name);
                        if (((int)FileAttributes.ReadOnly & (int)infoTempFile.Attributes) == (int)FileAttributes.ReadOnly)
                        {
                            infoTempFile.Attributes = FileAttributes.Archive;
                        }
                    }

                    try
                    {
                        if (null != BApplication.Instance.DataCenter.ProjectFile)
                        {
                            File.Copy(iPJFile.FullPath, m_tempPath + Separator + iPJFile.Name, true);
                        }
                    }
                    catch (System.Exception e)
                    {

                        string msg = "Copyed file full path:" + BApplication.TempPath + iPJFile.Name + "  New file full path:" + m_tempPath + Separator + iPJFile.Name;
                        BApplication.Instance.LogFile.Log(msg, e);

                        string errorString = GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION");
                        CrossThreadAccessControlMgr.PopupErrorMessageBox(this, e.Message, errorString);

                        CrossThreadAccessControlMgr.EnableNavigatePrevious(this, true);
                        CrossThreadAccessControlMgr.FocuseNavigatePrevious(WizardController.Instance.WizardForm);
                        m_bError = true;
                        return;
                    }
                }

                // The mapped tree must exist before BuildMappedTree, which looks up
                // m_physicalPathToMappings and m_mappingToFolder.
                MapFolders();

                Mapping workFolderMapping = BApplication.Instance.DataCenter.SelectedFolderMapping;

                foreach (SourceFolder folder in bApp.DataCenter.RootFolders)
                {
                    BuildMappedTree(folder, null, null, workFolderMapping);
                }

                m_totalFileCount = BApplication.Instance.DataCenter.CADDependentFiles.Count;

                CrossThreadAccessControlMgr.InitializeProgressExControl(this, copyProgressExControl, m_totalFileCount);

                try
                {
                    // Exceptions from copying are logged and rethrown to the outer catch, which
                    // shows the message.
                    CopyMappedFiles(bApp.DataCenter.MappedFolder);
                    if (m_stopCopyAndRedirection)
                    {
                        return;
                    }
                }
                catch (System.Exception e)
                {
                    BApplication.Instance.LogFile.Log(e);

                    CrossThreadAccessControlMgr.EnableNavigatePrevious(this, true);
                    CrossThreadAccessControlMgr.FocuseNavigatePrevious(WizardController.Instance.WizardForm);
                    throw;
                }

                // The progress total is reset to the dependent-file count so the redirect phase's
                // callbacks start the bar again from zero.
                ICollection<SourceFile> sourceFiles = bApp.DataCenter.CADDependentFiles;
                m_totalFileCount = sourceFiles.Count;

                CrossThreadAccessControlMgr.InitializeProgressExControl(this, copyProgressExControl, m_totalFileCount);
                m_currentFileLoc = 0;

                CrossThreadAccessControlMgr.SetLabelText(this, operationLabel, GeneralUtils.ResourceUtil.GetString("IDS_FINALVALIDATION_REDIRECTING_LABEL_TEXT"));

                // A true result from Redirect is handled as failure here. The error is shown only
                // when the user did not stop the run.
                if (LoadEngines.Instance.Redirect(sourceFiles))
                {
                    if (!m_stopCopyAndRedirection)
                    {
                        string error = GeneralUtils.ResourceUtil.GetString("IDS_FINAL_REDIRECT_FAILED");
                        string errorString = GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION");
                        CrossThreadAccessControlMgr.PopupErrorMessageBox(this, error, errorString);

                        CrossThreadAccessControlMgr.EnableNavigatePrevious(this, true);
                        CrossThreadAccessControlMgr.FocuseNavigatePrevious(WizardController.Instance.WizardForm);
                    }
                    return;
                }
                if (m_stopCopyAndRedirection) //Cancel was used
                    return;

                // From here on the mapped local tree is the only root the rest of the wizard sees;
                // StepBack restores the saved roots.
                bApp.DataCenter.RootFolders.Clear();
                bApp.DataCenter.RootFolders.Add(bApp.DataCenter.MappedFolder);
                m_totalFileCount = 0;
                m_totalFileCount = bApp.DataCenter.CADDependentFiles.Count;

                CrossThreadAccessControlMgr.SetLabelText(this, operationLabel, GeneralUtils.ResourceUtil.GetString("IDS_FINALVALIDATION_VALIDATION_LABEL_TEXT"));
                CrossThreadAccessControlMgr.InitializeProgressExControl(this, copyProgressExControl, m_totalFileCount);

                List<ValidationIssue> components = LoadEngines.Instance.Validate(sourceFiles);

                // Validation stopped by the user or an abort is not reported as failed validation;
                // Next stays disabled because m_bError is true.
                if (BApplication.Instance.DataCenter.IsProgressStopped)
                {
                    m_bError = BApplication.Instance.DataCenter.IsProgressStopped;
                    CrossThreadAccessControlMgr.EnableNavigateNext(this, !m_bError);
                    CrossThreadAccessControlMgr.EnableNavigatePrevious(this, true);
                    CrossThreadAccessControlMgr.FocuseNavigatePrevious(WizardController.Instance.WizardForm);
                    return;
                }

                // A null result and a non-empty issue list both count as failed validation; only a
                // non-null list is written to the log.
                if (null == components || components.Count > 0)
                {
                    StringBuilder errors = new StringBuilder();
                    if (components != null)
                    {
                        errors.Append("Errors in Final Validation... ");
                        foreach (ValidationIssue issue in components)
                        {
                            errors.Append("\r\nParent Path: ");
                            if (issue.ParentPath != null)
                                errors.Append(issue.ParentPath);

                            errors.Append(" \r\nFile Path: ");
                            if (issue.FilePath != null)
                                errors.Append(issue.FilePath);

                            errors.Append("\r\nIssue: ");

                            switch (issue.Type)
                            {
                                case ValidationIssue.ValidationIssueType.enumFileOpenError:
                                    errors.Append("File Open Error\r\n");
                                    break;
                                case ValidationIssue.ValidationIssueType.enumMissingReference:
                                    errors.Append("Missing Reference Error\r\n");
                                    break;
                                case ValidationIssue.ValidationIssueType.enumChildrenMissMatch:
                                    errors.Append("Children Miss Match Error\r\n");
                                    break;
                                default:
                                    break;
                            }
                        }
                        BApplication.Instance.LogFile.Log(errors.ToString(), Logger.LogLevel.Warning);
                    }

                    m_bError = true;
                    CrossThreadAccessControlMgr.EnableNavigateNext(this, false);

                    string error = GeneralUtils.ResourceUtil.GetString("IDS_FINAL_VALIDATION_FAILED");
                    string errorString = GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION");
                    CrossThreadAccessControlMgr.PopupErrorMessageBox(this, error, errorString);

                    CrossThreadAccessControlMgr.EnableNavigatePrevious(this, true);
                    CrossThreadAccessControlMgr.FocuseNavigatePrevious(WizardController.Instance.WizardForm);

                    m_isCopyingAndRedirection = false;
                    return;
                }

                CrossThreadAccessControlMgr.SetLabelText(this, operationLabel, GeneralUtils.ResourceUtil.GetString("IDS_UPLOADPROGRESS_CONFLICTSCHECKING"));
                CrossThreadAccessControlMgr.SetLabelText(this, fileLocateLabel, string.Empty);
                CrossThreadAccessControlMgr.SetLabelText(this, fileNameLabel, string.Empty);
                // The conflict check reports no per-file progress, so the bar is reset to 100 and
                // advanced by the timer to show activity.
                CrossThreadAccessControlMgr.InitializeProgressExControl(this, copyProgressExControl, 100);
                // The timer is a Windows Forms timer, so it is started through BeginInvoke on the
                // UI thread rather than from this worker.
                BeginInvoke(new NoParamMethod(StartTimer));

                try
                {
                    try
                    {
                        designInfo = bApp.VaultContext.DesignInfo;
                        string destination = designInfo.ProjectLocalPath;
                        foreach (SourceFile file in BApplication.Instance.DataCenter.CADDependentFiles)
                        {
                            // Resolves each dependent file's vault mapping path against the local
                            // project path; the first exception stops the loop and is logged and
                            // rethrown.
                            file.GetVaultMappingPath(destination);
                        }
                    }
                    catch (System.Exception e)
                    {
                        BApplication.Instance.LogFile.Log(e);
                        throw;
                    }
                }
                finally
                {
                    // Runs whether or not the mapping step throws, so the timer is always stopped
                    // and the cursor restored.
                    BeginInvoke(new NoParamMethod(EndTimer));

                    CrossThreadAccessControlMgr.SetLabelText(this, operationLabel, GeneralUtils.ResourceUtil.GetString("IDS_SUCCESSFULLY_FINISH"));
                    if (!m_stopCopyAndRedirection) //We didnt cancel
                    {
                        CrossThreadAccessControlMgr.SetProgressControlPosition(this, copyProgressExControl, 100);
                    }
                    CrossThreadAccessControlMgr.SetDefaultCursor(this);
                }

                CrossThreadAccessControlMgr.EnableNavigatePrevious(this, true);                

                m_isCopyingAndRedirection = false;

                BApplication.Instance.LogFile.Log("Finish step copy, redirect, validate and check conflict files", Logger.LogLevel.Level1);
                BApplication.Instance.LogFile.LogProcessMemory();

                // m_bError can already be set by earlier steps of this run, for example an error
                // raised through the progress callbacks.
                if (!m_bError)
                {
                    CrossThreadAccessControlMgr.EnableNavigateNext(this, true);
                }
            }

            catch (System.Exception e)
            {
                BApplication.Instance.LogFile.Log(e);

                string errorString = GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION");
                CrossThreadAccessControlMgr.PopupErrorMessageBox(this, e.Message, errorString);

                m_bError = true;
                CrossThreadAccessControlMgr.EnableNavigateNext(this, false);
                CrossThreadAccessControlMgr.EnableNavigatePrevious(this, true);
                CrossThreadAccessControlMgr.FocuseNavigatePrevious(WizardController.Instance.WizardForm);
            }
            finally
            {
                CrossThreadAccessControlMgr.EnableCopyFileProgressAnimation(copyingProgressPictureBox, false);
            }
        }
        #endregion

        #region timer

        /// <summary>
        /// Lets StartTimer and EndTimer be passed to BeginInvoke.
        /// </summary>
        private delegate void NoParamMethod();

        //depending on the file size and the time consumed for copying and redirecting, the length of the Progress bar field will be different
        //if copying files is too fast, the progress bar may not show in the window;
        //so using the timer to make sure the progress bar can show
        private void StartTimer()
        {
            // With a 100 ms interval the bar advances about ten steps per second.
            timer.Interval = 100;
            timer.Enabled = true;
            timer.Start();
        }

        private void EndTimer()
        {
            timer.Enabled = false;
            timer.Stop();
        }
        #endregion

        #region window events
        /// <summary>
        /// Lets UpdateProgress marshal itself onto the UI thread.
        /// </summary>
        private delegate void UpdateProgressHandler(SourceFile file, string fileFullPath);

        /// <summary>
        /// Advances the copy counter by one and shows the given path and "current of total" text.
        /// Called from the worker, it re-invokes itself synchronously on the UI thread, so the
        /// worker waits until the labels are updated.
        /// </summary>
        private void UpdateProgress(SourceFile file, string fileFullPath)
        {
            if (this.InvokeRequired)
            {
                UpdateProgressHandler handler = new UpdateProgressHandler(UpdateProgress);
                this.Invoke(handler, new object[] { file, fileFullPath });
                return;
            }

            m_currentFileLoc++;
            m_selectedPath = fileFullPath;
            // The path is shortened to fit the label and kept in m_selectedPath so a resize can
            // shorten it again.
            fileNameLabel.Text = DataScanReportFixControl.CutTooLongLabelText(m_selectedPath, fileNameLabel, 4);
            fileLocateLabel.Text = string.Format(GeneralUtils.ResourceUtil.GetString("IDS_COPY_FILE_LOCATION"), m_currentFileLoc, m_totalFileCount);
            copyProgressExControl.Position = m_currentFileLoc;
        }

        /// <summary>
        /// Saves the current root folders so StepBack can restore them, subscribes to DataCenter
        /// progress and abort callbacks, and starts the worker. StepBack and StepNext remove these
        /// subscriptions.
        /// </summary>
        public override void StepIn()
        {
            BApplication.Instance.LogFile.Log("Start step copy, redirect, validate and conflict check files", Logger.LogLevel.Level1);
            BApplication.Instance.LogFile.LogProcessMemory();

            SetTempFileLocationsFile();
            m_stopCopyAndRedirection = false;

            BApplication.Instance.DataCenter.OriginalRootFolders.Clear();
            foreach (RootFolder rootFolder in BApplication.Instance.DataCenter.RootFolders)
            {
                BApplication.Instance.DataCenter.OriginalRootFolders.Add(rootFolder);
            }

            BApplication.Instance.DataCenter.ProgressCallback.Callback += new Model.CallbackHandler(DataCenter_FileScanned);
            BApplication.Instance.DataCenter.ProgressCallback.AbortProgressForException +=
                new AbortProgressForExceptionHandler(ProgressCallback_AbortProgressForException);
          
            // The copying flag is set before the thread starts so an immediate Cancel already sees
            // the work as running and asks to stop it.
            m_copyRedirectThread = new System.Threading.Thread(new ThreadStart(StartCopyRedirection));
            m_isCopyingAndRedirection = true;

            Cursor.Current = Cursors.WaitCursor;
            m_copyRedirectThread.Start();
        }

        /// <summary>
        /// Raised when DataCenter aborts for an exception; shows the message and sets the stop flag
        /// that the worker checks.
        /// </summary>
        void ProgressCallback_AbortProgressForException(System.Exception e)
        {
            CrossThreadAccessControlMgr.PopupErrorMessageBox(this, e.Message, GeneralUtils.ResourceUtil.GetString("IDS_SCAN_COMPLETE_CAPTION"));
            m_stopCopyAndRedirection = true;
        }
        
        /// <summary>
        /// Moving forward only drops the progress subscriptions; the mapped tree stays in place for
        /// the next steps.
        /// </summary>
        public override void StepNext(NavigateEventArgs e)
        {
            BApplication.Instance.DataCenter.ProgressCallback.Callback -= DataCenter_FileScanned;
            BApplication.Instance.DataCenter.ProgressCallback.AbortProgressForException -= ProgressCallback_AbortProgressForException;
        }

        /// <summary>
        /// Exposes the stop flag the worker polls, so the copy and redirect work can be stopped
        /// from outside this page.
        /// </summary>
        public bool StopCopyAndRedirection
        {
            get
            {
                return m_stopCopyAndRedirection;
            }
            set
            {
                m_stopCopyAndRedirection = value;
            }
        }

        /// <summary>
        /// Progress events are ignored once DataCenter reports progress stopped; otherwise they are
        /// queued with BeginInvoke so the raising thread does not wait for the UI.
        /// </summary>
        private void DataCenter_FileScanned(object sender, CallbackEventArgs e)
        {
            if (BApplication.Instance.DataCenter.IsProgressStopped)
            {
                return;
            }
               
            this.BeginInvoke(new CallbackHandler(UpdateProgressBar), new object[] { sender, e });
        }

        /// <summary>
        /// Passes a user stop on to DataCenter.IsProgressStopped so the running engine can end
        /// early. The counter is set one below the processed count because UpdateProgress adds one;
        /// for example 5 processed files show as position 5.
        /// </summary>
        private void UpdateProgressBar(object sender, CallbackEventArgs e)
        {
            if (m_stopCopyAndRedirection)
                BApplication.Instance.DataCenter.IsProgressStopped = true;
            SourceFile file = e.File;
            int currentlyScanned = e.ProcessedFilesCount;
            string fileFullPath = file.FullPath;
            m_currentFileLoc = currentlyScanned = currentlyScanned - 1;
            UpdateProgress(file, fileFullPath);
        }

        /// <summary>
        /// Re-shortens the stored path to the label's new width.
        /// </summary>
        private void fileNameLabel_SizeChanged(object sender, EventArgs e)
        {
            fileNameLabel.Text = DataScanReportFixControl.CutTooLongLabelText(m_selectedPath, fileNameLabel, 4);
        }

        /// <summary>
        /// Steps the bar on each tick and starts it over when it reaches 100, so it keeps cycling
        /// until EndTimer stops the timer.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            copyProgressExControl.Step();
            if (100 == copyProgressExControl.Position)
            {
                copyProgressExControl.Initialize(100);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container, which owns the timer, before the base control cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: the top panel, the animation picture box, the status group with
        /// operation, file name and position labels, and the progress bar in one table, plus the
        /// timer wired to timer_Tick.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataFinalValidationControl));
            this.copyingProgressPictureBox = new System.Windows.Forms.PictureBox();
            this.statusGroupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.fileLocateLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.operationLabel = new System.Windows.Forms.Label();
            this.fileNameLabel = new System.Windows.Forms.Label();
            this.copyProgressExControl = new ProgressExControl();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.topPanelControl = new TopPanelControl();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.copyingProgressPictureBox)).BeginInit();
            this.statusGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.copyProgressExControl.Properties)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // copyingProgressPictureBox
            // 
            resources.ApplyResources(this.copyingProgressPictureBox, "copyingProgressPictureBox");
            this.copyingProgressPictureBox.Name = "copyingProgressPictureBox";
            this.copyingProgressPictureBox.TabStop = false;
            // 
            // statusGroupBox
            // 
            resources.ApplyResources(this.statusGroupBox, "statusGroupBox");
            this.statusGroupBox.Controls.Add(this.tableLayoutPanel1);
            this.statusGroupBox.Name = "statusGroupBox";
            this.statusGroupBox.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.fileLocateLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // fileLocateLabel
            // 
            resources.ApplyResources(this.fileLocateLabel, "fileLocateLabel");
            this.fileLocateLabel.BackColor = System.Drawing.Color.Transparent;
            this.fileLocateLabel.MinimumSize = new System.Drawing.Size(500, 30);
            this.fileLocateLabel.Name = "fileLocateLabel";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.operationLabel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.fileNameLabel, 1, 0);
            this.tableLayoutPanel2.MinimumSize = new System.Drawing.Size(0, 60);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // operationLabel
            // 
            resources.ApplyResources(this.operationLabel, "operationLabel");
            this.operationLabel.BackColor = System.Drawing.Color.Transparent;
            this.operationLabel.MaximumSize = new System.Drawing.Size(200, 0);
            this.operationLabel.MinimumSize = new System.Drawing.Size(150, 50);
            this.operationLabel.Name = "operationLabel";
            // 
            // fileNameLabel
            // 
            resources.ApplyResources(this.fileNameLabel, "fileNameLabel");
            this.fileNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.fileNameLabel.MinimumSize = new System.Drawing.Size(450, 50);
            this.fileNameLabel.Name = "fileNameLabel";
            this.fileNameLabel.SizeChanged += new System.EventHandler(this.fileNameLabel_SizeChanged);
            // 
            // copyProgressExControl
            // 
            resources.ApplyResources(this.copyProgressExControl, "copyProgressExControl");
            this.copyProgressExControl.Name = "copyProgressExControl";
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // topPanelControl
            // 
            this.topPanelControl.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.topPanelControl, "topPanelControl");
            this.topPanelControl.Name = "topPanelControl";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.topPanelControl, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.copyProgressExControl, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.statusGroupBox, 0, 4);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.copyingProgressPictureBox, 1, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // DataFinalValidationControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel3);
            this.Name = "DataFinalValidationControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.copyingProgressPictureBox)).EndInit();
            this.statusGroupBox.ResumeLayout(false);
            this.statusGroupBox.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.copyProgressExControl.Properties)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Member variables

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox copyingProgressPictureBox;
        private System.Windows.Forms.GroupBox statusGroupBox;
        private System.Windows.Forms.Label fileNameLabel;
        private System.Windows.Forms.Label operationLabel;
        private System.Windows.Forms.Label fileLocateLabel;
        private ProgressExControl copyProgressExControl;
        private System.Windows.Forms.Timer timer;
        private TopPanelControl topPanelControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;

        /// <summary>
        /// Total count shown in the position text and used as the progress bar's maximum for the
        /// current phase.
        /// </summary>
        private int m_totalFileCount = 0;
        /// <summary>
        /// One-based position of the file now shown; UpdateProgress increments it before display.
        /// </summary>
        private int m_currentFileLoc = 0;
        /// <summary>
        /// Set by any failed or stopped phase; while true the worker does not enable Next at the
        /// end.
        /// </summary>
        private bool m_bError = false;

        /// <summary>
        /// Local project path copied from DesignInfo when the worker starts; MapFolders builds the
        /// local tree from it.
        /// </summary>
        private string m_tempPath = string.Empty;
        /// <summary>
        /// Non-nested mappings gathered by MapFolders; emptied in StepBack.
        /// </summary>
        private List<Mapping> m_mapping = new List<Mapping>();
        /// <summary>
        /// Last path shown in fileNameLabel, kept for re-shortening when the label is resized.
        /// </summary>
        private string m_selectedPath = string.Empty;//the file path user selected in the report list page        

        /// <summary>
        /// Worker running StartCopyRedirection; Cancel waits for it to finish after setting the
        /// stop flag.
        /// </summary>
        private System.Threading.Thread m_copyRedirectThread;
        /// <summary>
        /// True from StepIn until the worker ends normally or with failed validation; Cancel uses
        /// it to choose which prompt to show.
        /// </summary>
        private bool m_isCopyingAndRedirection = false;
        /// <summary>
        /// Stop request shared by the UI thread and the worker; set by Cancel, by the abort
        /// callback or through StopCopyAndRedirection.
        /// </summary>
        private bool m_stopCopyAndRedirection = false;

        /// <summary>
        /// Lowercased physical path with a trailing backslash, mapped to every mapping that uses
        /// that path; filled by MapFolders.
        /// </summary>
        private Dictionary<string, List<Mapping>> m_physicalPathToMappings = new Dictionary<string, List<Mapping>>();
        /// <summary>
        /// Each mapping's folder in the local mapped tree, where BuildMappedTree places that
        /// mapping's files.
        /// </summary>
        private Dictionary<Mapping, SourceFolder> m_mappingToFolder = new Dictionary<Mapping, SourceFolder>();

        // this would be used to check that the file copying is not overlapping and overwriting the incorrect file
        private Dictionary<string, SourceFile> m_destinationPathToCopiedFile = new Dictionary<string, SourceFile>();

        // these 4 mappings allow the ProcessConifyConflictFiles changes to be reverted
        private Dictionary<SourceFile, List<SourceFile>> m_duplicateFileToParentFileList = new Dictionary<SourceFile, List<SourceFile>>();
        /// <summary>
        /// Copied file mapped to the parents that conflict processing added to its
        /// FileToParentFiles list, so restore can take only those out.
        /// </summary>
        private Dictionary<SourceFile, List<SourceFile>> m_copiedConflictFileToNewParentFileList = new Dictionary<SourceFile, List<SourceFile>>();
        /// <summary>
        /// Root file, then parent file, mapped to the dependencies on duplicates that were removed
        /// and must be added back on restore.
        /// </summary>
        private Dictionary<SourceFile, Dictionary<SourceFile, List<ChildDependency>>> m_rootFileToDuplicateFileDependencies =
            new Dictionary<SourceFile, Dictionary<SourceFile, List<ChildDependency>>>();
        /// <summary>
        /// Root file, then parent file, mapped to the cloned dependencies on copied files that were
        /// added and must be removed on restore.
        /// </summary>
        private Dictionary<SourceFile, Dictionary<SourceFile, List<ChildDependency>>> m_rootFileToNewCopiedFileDependencies =
            new Dictionary<SourceFile, Dictionary<SourceFile, List<ChildDependency>>>();

        #endregion

    }
}
