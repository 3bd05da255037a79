/*
 * Declares the abstract base for loaders, with hooks named for pre-scan, accept, scan, post-scan,
 * redirect, CAD dependency data creation, validation and release; subclasses implement the
 * per-file ones. The base class supplies shared helpers that read and update state held by the
 * application-wide DataCenter: dependency data, the list of files found by scan and the map of
 * missing files. Status changes are reported through DataCenter.ProgressCallback and
 * LoadEngines.Instance.ReportProgress. Pausing and cancellation come in through PauseLock and
 * CancelSignal, which outside code sets and only derived engines can read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using File = System.IO.File;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using BulkUpload.Utils;

namespace BulkUpload.Model
{
    /// <summary>
    /// Progress event arguments that also carry the SourceFile the reported progress refers to.
    /// </summary>
    public class LoadEnginesProgressChangedEventArgs : ProgressChangedEventArgs
    {
        public SourceFile File { get; private set; }

        public LoadEnginesProgressChangedEventArgs(SourceFile file, int percentage, object userState)
            : base(percentage, userState)
        {
            File = file;
        }
    }

    /// <summary>
    /// Abstract base class for shared functionality of all loaders
    /// </summary>
    public abstract class LoadEngine
    {
        /// <summary>
        /// Resolved from the application singleton on every access, so all engines share one
        /// DataCenter.
        /// </summary>
        protected static DataCenter DataCenter
        {
            get { return BApp.BApplication.Instance.DataCenter; }
        }

        /// <summary>
        /// The setter is public so coordinating code can supply the event, but only derived engines
        /// can read it back.
        /// </summary>
        public ManualResetEvent PauseLock { protected get; set; }
        public bool CancelSignal { protected get; set; }

        protected LoadEngine()
        {            
        }

        public abstract void PreScan();

        public abstract void AcceptFile(SourceFile file);

        public abstract void Scan(SourceFile file);

        public virtual void PostScan()
        {
        }
        public virtual void PreRedirect()
        {
        }

        public abstract void Redirect(SourceFile file);

        public virtual void PostRedirect()
        {
        }

        public virtual void PreValidate() 
        {
        }

        public abstract void CreateCADDependencyData(SourceFile file);

		public abstract List<string> Validate(SourceFile file, ref List<ValidationIssue> issues);

		public virtual void PostValidate()
		{
		}

        public virtual void Release()
        {           
        }

        /// <summary>
        /// Returns at once when IsMemoryChecked is set or memory warnings are ignored. Otherwise
        /// the LogMemory dialog result decides what happens next. Cancel sets IsMemoryChecked, so
        /// later calls skip the check. OK clears IsMemoryChecked and sets IgnoreMemoryWarning, so
        /// no further warnings are shown. Any other result leaves both flags alone, so the check
        /// runs again on the next call.
        /// </summary>
        protected static void ScanMemoryMonitor()
        {
            if (DataScanReportFixControl.IsMemoryChecked)
                return;
            
            if (!LogUtil.IgnoreMemoryWarning)
            {
                var rs = LogUtil.LogMemory();
                if (rs == DialogResult.Cancel)
                {
                    DataScanReportFixControl.IsMemoryChecked = true;
                    return;
                }
                
                if (rs == DialogResult.OK)
                {
                    DataScanReportFixControl.IsMemoryChecked = false;
                    LogUtil.IgnoreMemoryWarning = true;
                }
            }
        }

        /// <summary>
        /// A null file is ignored. EnumTypeEverestDwg files get the new status stored but trigger
        /// no progress callback or report.
        /// </summary>
        protected static void SetFileScanStatus(SourceFile file, CADDependencyData.ScanStatusType type)
        {
            if (file != null)
            {
                var dependencyData = DataCenter.GetDependencyData(file);
                dependencyData.ScanStatus = type;
                if(SourceFile.DocumentType.EnumTypeEverestDwg != file.Type)
                { 
                    DataCenter.ProgressCallback.DoCallback(file, dependencyData, DataCenter.ProcessedFiles.Count);
                    LoadEngines.Instance.ReportProgress(file);
                }
            }
        }
                
        /// <summary>
        /// Reading Length forces a file-system access. An IOException is logged, the file is marked
        /// as a missing reference and false is returned. Other exception types are not caught here.
        /// </summary>
        protected static bool CheckFileAvailableBeforeScan(SourceFile file)
        {
            bool isResult = true;
            try
            {
                FileInfo fileInfo = new FileInfo(file.FullPath);
                var length = fileInfo.Length;
            }
            catch (IOException iex)
            {
                string message = "File full path:" + file.FullPath;

                BApp.BApplication.Instance.LogFile.Log(message, iex);

                SetFileScanStatus(file, CADDependencyData.ScanStatusType.enumMissingReference);

                isResult = false;
            }

            return isResult;
        }

        /// <summary>
        /// Add a single file found by scan
        /// </summary>
        /// <param name="strFullPath">file full path string</param>
        /// <param name="bFound">if the reference file is found, flag is true, otherwise is false.</param>
        /// <returns>returning SourceFile for the path; a missing-file entry is returned if the file could not be added.</returns>
        protected SourceFile AddFileFoundByScan(string strFullPath, SourceFile parentFile, ref bool bFound)
        {
            SourceFile refFile = null;
            bool bNewFile = false;
            bool bException = false;
            try
            {
                // AddFile sets bNewFile to true only when the path was not already known to the
                // DataCenter.
                refFile = DataCenter.AddFile(strFullPath, ref bNewFile);

                if (bNewFile)
                {
                    DataCenter.FilesFoundByScan.Add(refFile);

                    if (SourceFile.DocumentType.EnumTypeUnknown != refFile.Type)
                    {
                        DataCenter.ProgressCallback.DoCallback(refFile, DataCenter.GetDependencyData(refFile), DataCenter.ProcessedFiles.Count);
                    }
                    else
                    {
                        // Files of unknown type are not scanned further, so they are marked as
                        // successfully scanned straight away.
                        DataCenter.GetDependencyData(refFile).ScanStatus = CADDependencyData.ScanStatusType.enumSucessfullyScanned;
                        if (false == bFound)
                        {
                            DataCenter.ProgressCallback.DoCallback(refFile, DataCenter.GetDependencyData(refFile), DataCenter.ProcessedFiles.Count);
                            bFound = true;
                        }
                    }
                }
                else if (false == File.Exists(strFullPath))
                {
                    // note: some dwgs contains external references of the dwg file itself due to
                    // renaming dwg files or with a same sheet name. (see VDrf website bug VDR-7625)
                    // we detect those situations and mark down the scanning status accordingly. 
                    bFound = false;
                    SetFileScanStatus(refFile, CADDependencyData.ScanStatusType.enumMissingReference);
                }
            }
            catch (FileNotFoundException fnf)
            {
                string message = "Adding file full path:" + strFullPath + "  Parent file full path:" + parentFile.FullPath;

                BApp.BApplication.Instance.LogFile.Log(message, fnf);
                bException = true;
            }
            catch (IOException iex)
            {
                string message = "Adding file full path:" + strFullPath + "  Parent file full path:" + parentFile.FullPath;

                BApp.BApplication.Instance.LogFile.Log(message, iex);
                // An IOException whose Source is "Autoloader", compared without case, is treated
                // as recoverable. Any other IOException is logged and rethrown.
                // FileNotFoundException never reaches this branch because the earlier catch takes
                // it.
                if ("Autoloader".ToLower() == iex.Source.ToLower())
                {
                    bException = true;
                }
                else
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                bException = true;
                string message = "Adding file full path:" + strFullPath + "  Parent file full path:" + parentFile.FullPath;

                BApp.BApplication.Instance.LogFile.Log(message, ex);
            }
            finally
            {
                // Runs on every exit. When an IOException is rethrown, bException stays false, so
                // bFound and refFile are left as they were and the exception propagates.
                if (bException)
                {
                    bFound = false;
                    refFile = GetMissingFileFoundByScan(strFullPath);
                }
            }

            return refFile;
        }

        /// <summary>
        /// Missing entries are keyed by the lower-cased path, so paths that differ only in case
        /// share one SourceFile. Only the first request for a path creates the entry, registers it
        /// and fires a progress callback. Later requests just return the stored entry.
        /// </summary>
        private SourceFile GetMissingFileFoundByScan(string strFullPath)
        {
            SourceFile srcFile;
            var missingFiles = DataCenter.FullFilePathToMissingFileFoundByScan;
            if (!missingFiles.TryGetValue(strFullPath.ToLower(), out srcFile))
            {
                srcFile = new SourceFile(strFullPath); // create without reading file accessor to avoid lock.
                try
                {
                    // Errors from type detection are swallowed so that an unreadable missing file
                    // is still registered.
                    LoadEngines.Instance.Accept(srcFile); // check and set file type. 
                }
                catch
                {
                } // skip this for missing file. try catch for potential Exception.
                // Creates the file's dependency data before the next line reads it to set the
                // missing-reference status.
                CreateCADDependencyData(srcFile);
                DataCenter.GetDependencyData(srcFile).ScanStatus = CADDependencyData.ScanStatusType.enumMissingReference;
                DataCenter.FilesFoundByScan.Add(srcFile);
                missingFiles.Add(strFullPath.ToLower(), srcFile);
                DataCenter.ProgressCallback.DoCallback(srcFile, DataCenter.GetDependencyData(srcFile), DataCenter.ProcessedFiles.Count);
            }
            return srcFile;
        }

        /// <summary>
        /// The default returns null. Engines that do not override this have no BOM.
        /// </summary>
        public virtual BOM GetBOM(SourceFile file)
        {
            return null;
        }

        /// <summary>
        /// Scans the immediate child dependencies and stops at the first one whose status is not
        /// successful. An enumInternalError status is never overwritten. Otherwise, any bad child
        /// gives enumIssuesInChildren, and an enumUnscanned file whose children are all fine
        /// becomes enumSucessfullyScanned. For example, enumMissingReference with good children
        /// stays unchanged, but the same file with one bad child becomes enumIssuesInChildren.
        /// </summary>
        public virtual CADDependencyData.ScanStatusType UpdateFileScanStatus(SourceFile file)
        {
            CADDependencyData dependencyData = DataCenter.GetDependencyData(file);
            bool isannot = false;
            foreach (ChildDependency entry in dependencyData.Dependencies.GetImmediateChildDependencies(file))
            {
                if (false == entry.SuccessfulDependencyStatus())
                {
                    isannot = true;
                    break;
                }
            }
            if (CADDependencyData.ScanStatusType.enumInternalError != dependencyData.ScanStatus)
            {
                if (isannot)
                {
                    dependencyData.ScanStatus = CADDependencyData.ScanStatusType.enumIssuesInChildren;
                }
                else if (dependencyData.ScanStatus == CADDependencyData.ScanStatusType.enumUnscanned)
                {
                    dependencyData.ScanStatus = CADDependencyData.ScanStatusType.enumSucessfullyScanned;
                }
            }

            return dependencyData.ScanStatus;
        }
    }
}
