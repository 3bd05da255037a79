using System;
using BulkUpload.BApp;
using System.Windows.Forms;
using BulkUpload.Model;

namespace BulkUpload.Upload
{
    /// <summary>
    /// This file is mainly for dealing with the progress, if the  SubmitBadgeFiles is activated.
    /// </summary>
    public class ProgressCallback : IProgressCallback
    {
        #region Implementation of IProgressCallback
        public event CallbackHandler Callback;
        /// <summary>
        /// While processing file, has this event fired.
        /// </summary>
        /// <param name="file">file to be processd</param>
        /// <param name="result">wheter this has succeeded </param>
        /// <param name="processedFilesCount">how many files is processed already.</param>
        public void DoCallback(SourceFile file, Object result, int processedFilesCount)
        {
            if (Callback != null)
            {
                Callback(this, new CallbackEventArgs(file, result, processedFilesCount));
            }
            else
            {
                this.OnProgressChanged(this, new CallbackEventArgs(file, result, processedFilesCount));
            }
        }

        /// <summary>
        /// The event declaration
        /// </summary>
        public event FileProcessProgressChangedHandler FileProcessProgressChanged;

        public void OnProgressChanged(object sender, CallbackEventArgs e)
        {
            if (FileProcessProgressChanged != null)
            {
                // Raises a fresh args object carrying the same values, not the one passed in.
                FileProcessProgressChanged(sender, new CallbackEventArgs(e.File, e.Result, e.ProcessedFilesCount));
            }
        }

        /// <summary>
        ///When Apprentice scan the file return missing reference
        /// </summary>  
        /// This event declaration is specific for apprentice scan !!
        public event RemoveMissingFileHandler RemoveScanMissingFile;

        public void OnRemoveScanMissingFile(SourceFile file, bool isNeedBackRestore)
        {
            if (RemoveScanMissingFile != null)
            {
                RemoveScanMissingFile(file, isNeedBackRestore);
            }
        }

        /// <summary>
        /// If an exception occurs in the data processing, the processing will be aborted.
        /// </summary>
        public event AbortProgressForExceptionHandler AbortProgressForException;
        
        public void OnAbortProgressForException( Exception e )
        {
            if ( AbortProgressForException != null )
            {
                AbortProgressForException(e);
            }
        }

        public event InvFilesFoundByScanWithNoInvInstalledHandler InvFilesFoundByScanWithNoInvInstalled;

        /// <summary>
        /// When files found by scan process is not public, but not Inventor installed.
        /// </summary>
        /// <returns>the result of processing this is done</returns>
        public DialogResult OnInvFilesFoundByScanWithNoInvInstalled()
        {
            DialogResult dialogResult = DialogResult.None;
            if (InvFilesFoundByScanWithNoInvInstalled != null)
            {
                dialogResult = InvFilesFoundByScanWithNoInvInstalled();
            }

            return dialogResult;
        }

        /// <summary>
        /// When the file will be scaned has dependent child files are not public.
        /// </summary>
        public event RemoveFileWithInvChildrenHandler RemoveFileWithInvChildren;

        public void OnRemoveFileWithInvChildren(SourceFile file)
        {
            if ( RemoveFileWithInvChildren != null )
            {
                RemoveFileWithInvChildren(file);
            }
        }

        #endregion
    }
}
