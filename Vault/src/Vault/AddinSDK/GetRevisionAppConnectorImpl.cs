/*
 * Tracks an active host file and several natively allocated structures: a path-to-file-data map,
 * two file-data lists and a downloaded-file list. All are held as raw pointers owned by this
 * object. CanUpdateProperties allows updates only for the active host file. The two file-data
 * lists are handed out as raw pointers, so callers must not use them after Dispose. Dispose runs
 * ReleaseResources, which frees each native structure and detaches this connector from the data
 * controller and from Entry.
 */
using System;
using Autodesk.DataManagement.Addin.Framework;
using Autodesk.DataManagement.Addin.Framework.Currency;
using Autodesk.DataManagement.Addin.Framework.Services;

namespace Vault.AddinSDK
{
  public class GetRevisionAppConnectorImpl : AppConnectorAdaptor, IDisposable
  {
    private unsafe NativeInterop.FileDataMap* m_fullFilePathToFdMap;
    private unsafe CmdUtil.AcadFileHelper* m_fileHelper;
    private unsafe AcApDocument* m_doc;
    private IFile m_activeHostFile;
    private unsafe NativeInterop.PointData* m_processedFDs;
    private unsafe NativeInterop.PointData* m_originalFDs;
    private unsafe RequestedFileSpec* m_downloadedFiles;

    private unsafe void ReleaseResources()
    {
      RequestedFileSpec* downloadedFiles;
      NativeInterop.PointData* originalFDs;
      NativeInterop.PointData* processedFDs;
      NativeInterop.FileDataMap* fdToMap;
      // Each block frees the structure's contents, then its allocation, then nulls the field, so a
      // repeated call skips structures already freed.
      if ((IntPtr) this.m_fullFilePathToFdMap != IntPtr.Zero)
      {
        fdToMap = this.m_fullFilePathToFdMap;
        Module1.ReleaseFileDataMap((NativeInterop.FileDataMapNode*) fdToMap, (NativeInterop.FileDataMapTree*) fdToMap);
        Module1.delete((void*) fdToMap, 16UL);
        this.m_fullFilePathToFdMap = null;
      }
      if ((IntPtr) this.m_processedFDs != IntPtr.Zero)
      {
        processedFDs = this.m_processedFDs;
        Module1.ReleaseFileDataList(processedFDs);
        Module1.delete((void*) processedFDs, 24UL);
        this.m_processedFDs = null;
      }
      if ((IntPtr) this.m_originalFDs != IntPtr.Zero)
      {
        originalFDs = this.m_originalFDs;
        Module1.ReleaseFileDataList(originalFDs);
        Module1.delete((void*) originalFDs, 24UL);
        this.m_originalFDs = null;
      }
      if ((IntPtr) this.m_downloadedFiles != IntPtr.Zero)
      {
        downloadedFiles = this.m_downloadedFiles;
        Module1.ReleaseRequestedFileList(downloadedFiles);
        Module1.delete((void*) downloadedFiles, 24UL);
        this.m_downloadedFiles = null;
      }
      // Unsubscribing stops the data controller from calling back into an object whose native
      // state is gone; clearing Entry.AppConnector drops the global reference to this connector.
      Entry.ActiveDataController.FileStatusChanged -= new EventHandler<SingleEventArg<FileOperation>>(((AppConnectorAdaptor) this).OnFileStatusChanged);
      Entry.AppConnector = (IAppConnector) null;
      GC.KeepAlive(this);
    }

    public override IFile GetActiveHost() => this.m_activeHostFile;

    public override bool CanUpdateProperties(IFile file)
    {
      bool canUpdate = false;
      if (file != null && this.m_activeHostFile != null)
        canUpdate = string.Compare(file.FullPathName, this.m_activeHostFile.FullPathName, true) == 0;
      GC.KeepAlive(this);
      return canUpdate;
    }

    /// <summary>
    /// Returns the owned pointer directly, which is invalid once ReleaseResources has run.
    /// </summary>
    public unsafe NativeInterop.PointData* ProcessedBaseFileDataList() => this.m_processedFDs;

    public unsafe NativeInterop.PointData* OriginalFileDataList() => this.m_originalFDs;

    protected virtual void Dispose(bool disposing)
    {
      // With disposing false nothing is released, native memory included.
      if (disposing)
        this.ReleaseResources();
    }

    public sealed override void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }
  }
}
