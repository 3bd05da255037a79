/*
 * Decides what happens to a Vault-managed Revit document when it closes, and runs the resulting
 * saves in the background. DocClosingHandler asks IDocumentClosingHelper whether the document
 * should go to Vault. A cancellable close saves it at once on a background action, while a
 * non-cancellable one is queued in m_closedDocuments. AppClosingHandler later asks the user once
 * about the whole queue and either saves each entry or undoes their check-outs and marks the files
 * read-only, then empties the queue. Before each background save hands the file to the helper, it
 * waits until the closed file can be written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB.Events;
using System.Windows;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.Commands;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using DataManagement.Common.Logging;

namespace Autodesk.Vault.EdmAddIn.Revit.Applications.EventHandlers
{
    [TransactionAttribute(TransactionMode.ReadOnly)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    class DocumentClosing
    {
        /// <summary>
        /// Number of background save actions currently running. Each action increments it on entry
        /// and decrements it in its finally block, in both cases under m_lockObject.
        /// </summary>
        public static int SaveToVaultThreadCount { get; private set; } //this process is only occuring in a giveen thread
        /// <summary>
        /// With these values the wait gives up after eleven failed attempts, so a file that stays
        /// locked for about 11 × 500 ms = 5.5 s is not saved.
        /// </summary>
        const int WAITMAXCOUNT = 10;
        const int WAITEACHTIME = 500;//milliseconds

        public void DocClosingHandler(object sender, DocumentClosingEventArgs dswcEventArgs)
        {
            try
            {
                Logger.LogInformation("Executing DocumentClosing.Handler");

                //There are something wrong with the document when it failed in opening the document.
                //If the user log out vault and then log in vault, this method will be executed again, and it will resulted in null exception.
                //So I use the function IsSignedIn to solve this issue.
                var isSignedIn = VaultCommand.IsSignedIn();
                if (!isSignedIn) return;

                
                var doc = dswcEventArgs.Document;
                var appPreferences = ClassFactory.Resolve<IAppPreferences>();
                var isUploadOnClose = appPreferences.UploadOnClose;
                var isCanceled = false;
                // The helper returns null when the document is not to be saved to Vault, and sets
                // isCanceled to request that the close be stopped. That request only takes effect
                // when Revit allows this close to be cancelled.
                var closedDocInfo = ClassFactory.Resolve<IDocumentClosingHelper>().CanSaveToVaultAsClosed(doc, isUploadOnClose, dswcEventArgs.Cancellable, out isCanceled);
                if (dswcEventArgs.Cancellable && isCanceled)
                {
                    dswcEventArgs.Cancel();
                    return;
                }
                if (closedDocInfo == null) return;

                // A cancellable close is saved now on a background action. A non-cancellable one
                // is queued and handled by AppClosingHandler when the application closes.
                if (dswcEventArgs.Cancellable)
                {
                    closedDocInfo.KeepDWFLinksCheckedOut = false;
                    SaveClosedFileToVault(closedDocInfo);
                }
                else
                {
                    m_closedDocuments.Add(closedDocInfo);
                }
            }
            catch
            {
                // Any exception in the handler is logged and swallowed, so the close goes ahead.
                Logger.LogInformation(" add document to Vault on closing Failed...");
            }
        }//end of method - DocumentClosing

        #region AppClosing Handler and its business methods
        /// <summary>
        /// A new GUID is appended once, when the class is first used, so the named semaphore for
        /// batch saves is not shared with another running instance.
        /// </summary>
        public static string AppClosingSemaphoreName = "AppClosingSemaphore_" + Guid.NewGuid().ToString();
        public List<RootDocumentInfo> m_closedDocuments = new List<RootDocumentInfo>();
        object m_lockObject = new object();

        public void AppClosingHandler(object sender, ApplicationClosingEventArgs e)
        {
            // Nothing to do when no non-cancellable closes were queued.
            if (m_closedDocuments == null || m_closedDocuments.Count <= 0) return;
            if (PromptUserSaveToVaultAsAppClosing(m_closedDocuments))
            {
                SaveToVaultClosedDocumentsAsAppClosing(m_closedDocuments);
            }
            else
            {
                UndoCheckOutClosedDocumentsAsAppClosing(m_closedDocuments);
            }
            // The queue is emptied whichever answer was given, so a later application-closing
            // event does not see these documents again.
            m_closedDocuments.Clear();
        }

        private bool PromptUserSaveToVaultAsAppClosing(List<RootDocumentInfo> closedDocuments)
        {
            var message = string.Empty;
            // With one document, its file name is formatted into the single-file question. With
            // several, each name is appended on its own numbered line, for example "1. A.rvt" then
            // "2. B.rvt".
            if (closedDocuments.Count == 1)
            {
                message = string.Format(Resources.Resources.QuestionSaveFileInVault, closedDocuments[0].FileName);
            }
            else
            {
                message = Resources.Resources.QuestionSaveFilesInVault;
                int count = 0;
                foreach (var closedDoc in closedDocuments)
                {
                    count++;
                    message += "\n";
                    message += count.ToString() + ". " + closedDoc.FileName;
                }
            }
             
            // Any result other than Yes leaves the documents unsaved and sends them down the undo
            // check-out path.
            if (ClassFactory.Resolve<IVDF>().ShowMessage(message, Resources.Resources.IDS_WARNING_CAPTION, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo) != DialogResult.Yes)
            {
                return false;
            }
            return true;
        }

        private void SaveToVaultClosedDocumentsAsAppClosing(List<RootDocumentInfo> closedDocuments)
        {
            bool createdNew = false;
            // The semaphore starts at zero, with a maximum of one slot per queued document, so
            // each WaitOne blocks the loop until a release is made on the semaphore of this name.
            using (var batchLockSemaphore = new Semaphore(0, m_closedDocuments.Count, AppClosingSemaphoreName, out createdNew))
            {
                foreach (var closedDoc in closedDocuments)
                {
                    closedDoc.KeepDWFLinksCheckedOut = false;
                    SaveClosedFileToVault(closedDoc);
                    batchLockSemaphore.WaitOne();
                }
            }
        }

        private void UndoCheckOutClosedDocumentsAsAppClosing(List<RootDocumentInfo> closedDocuments)
        {
            var vaultFile = ClassFactory.Resolve<IVaultFile>();
            var fileSystem = ClassFactory.Resolve<IFileSystem>();
            foreach (var closedDoc in closedDocuments)
            {
                // Documents with no matching Vault file are skipped. For the others, the check-out
                // is undone through the helper and the local file is made read-only.
                var vaultFilePath = vaultFile.GetVaultFileByLocalFilePath(closedDoc.RevitFilePath);
                if (vaultFilePath == null) continue;
                ClassFactory.Resolve<IDocumentClosingHelper>().UndoCheckOutHostAndSomeLinks(vaultFilePath);
                fileSystem.SetFileReadonly(closedDoc.RevitFilePath, true);
            }
        } 
        #endregion
        /// <summary>
        /// Starts the save through the delegate's BeginInvoke with no callback, so the caller
        /// returns without waiting for the file to be released or saved.
        /// </summary>
        private void SaveClosedFileToVault(RootDocumentInfo closedDocumentInfo)
        {
            Action saveClosedFileToVaultAction = new Action(() =>
            {
                var isAlreadyCalledReleaseSemaphore = false;
                try
                {
                    lock (m_lockObject)
                    {
                        SaveToVaultThreadCount++;
                    }
                    // These early returns still run the finally block, which decrements the
                    // counter and releases the named semaphore.
                    if (closedDocumentInfo == null)
                    {
                        return;
                    }
                    if (!WaitUtilDocumentClosed(closedDocumentInfo))
                    {
                        return;
                    }

                    // Once this flag is set, the finally block no longer releases the semaphore. A
                    // release is made there only when the action returned or threw before reaching
                    // this point.
                    isAlreadyCalledReleaseSemaphore = true;
                    if (ClassFactory.Resolve<IDocumentClosingHelper>().SaveToVaultAsClosed(closedDocumentInfo))
                    {
                        Logger.LogInformation(" add document to Vault on closing Failed...");
                    }
                    else
                    {
                        Logger.LogInformation(" add document to Vault on closing Success...");
                    }

                }
                catch
                {
                    Logger.LogInformation(" add document to Vault on closing Failed...");
                }
                finally
                {
                    lock (m_lockObject)
                    {
                        SaveToVaultThreadCount--;
                    }
                    if (!isAlreadyCalledReleaseSemaphore)
                    {
                        // The semaphore is found by its name, the one
                        // SaveToVaultClosedDocumentsAsAppClosing creates.
                        Semaphore.OpenExisting(AppClosingSemaphoreName).Release();
                    }
                }
            });
            AsyncCallback onFinish = null;
            saveClosedFileToVaultAction.BeginInvoke(onFinish, null);
        }

        /// <summary>
        /// Workshared documents need no wait. For others, setting the creation date is used as a
        /// test that the file can be written. Read-only is cleared first so the write can succeed,
        /// the test is retried every 500 ms, and read-only is restored once it succeeds.
        /// </summary>
        private bool WaitUtilDocumentClosed(RootDocumentInfo closedDocumentInfo)
        {
            if (closedDocumentInfo.IsWorkShared)
            {
                return true;
            }
            var count = 0;
            var fileSystem = ClassFactory.Resolve<IFileSystem>();
            var isReadonly = fileSystem.IsFileReadonly(closedDocumentInfo.RevitFilePath);
            if (isReadonly)
            {
                fileSystem.SetFileReadonly(closedDocumentInfo.RevitFilePath, false);
            }
            //the document will release ownership in the DocumentCloseHandler method
            while (!fileSystem.SetCreationDate(closedDocumentInfo.RevitFilePath, DateTime.Now))  
            {
                Thread.Sleep(WAITEACHTIME);
                ++count;
                if (count > WAITMAXCOUNT)
                {
                    return false;
                }
            }
            if (isReadonly)
            {
                fileSystem.SetFileReadonly(closedDocumentInfo.RevitFilePath, true);
            }
            return true;
        }//end of method - WaitUtilDocumentClosed
    }//end of class - DocumentClosing
}
