namespace BulkUpload.Model
{
    using System;
    using System.Windows.Forms;
    using BulkUpload.Upload;

    /// <summary>
    /// Delegate for Callback.
    /// </summary>
    /// <param name="sender">
    ///     File processing object.
    /// </param>
    /// <param name="e">
    ///     Argument, contain callback result info.
    /// </param>
    public delegate void CallbackHandler(object sender, CallbackEventArgs e);

    /// <summary>
    /// Delegate for file process Callback.
    /// </summary>
    public delegate void FileProcessProgressChangedHandler(object sender, CallbackEventArgs e);

    /// <summary>
    /// RemoveFileWithInvChildrenHandler.
    /// </summary>
    /// <param name="file">
    /// The associated failed file result.
    /// </param>
    public delegate void RemoveFileWithInvChildrenHandler(SourceFile file);

    /// <summary>
    /// RemoveMissingFileHandler.
    /// </summary>
    /// <param name="file">
    /// The associated missing file result.
    /// </param>
    /// <param name="isNeedBackRestore">
    /// True if missing file need to be backup restored.
    /// </param>
    public delegate void RemoveMissingFileHandler(SourceFile file, bool isNeedBackRestore);

    /// <summary>
    /// InvFilesFoundByScanWithNoInvInstalled.
    /// </summary>
    public delegate DialogResult InvFilesFoundByScanWithNoInvInstalledHandler();

    /// <summary>
    /// IProgressCallback interface.
    /// </summary>
    public interface IProgressCallback
    {
        /// <summary>
        /// A method that gets called after the job associated with a file has been processed.
        /// </summary>
        void DoCallback(SourceFile file, Object result, int processedFilesCount);
    }
}
