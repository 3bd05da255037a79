/*
 * Connects native command-handler and process structures to managed Vault Explorer services.
 * Simple helpers pass calls on to the application singleton. A native ApprenticeProcess keeps, in
 * its first 8 bytes, a pointer to a lazily allocated holder, and that holder stores a GCHandle to
 * a managed ApprenticeServiceProxy. Each proxy call goes through GetProxyHolder and then GetProxy.
 * InitApprenticeProcess must zero that slot before first use, and ReleaseApprenticeProcess frees
 * the holder. The data-card, in-context and revision-block handlers return fixed status codes and
 * flag bits, and InContextExecute runs the Vault command for the active document.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Framework;
using NativeLayouts;

internal unsafe partial class Module1
{
    /// <summary>
    /// COM HRESULT for unspecified failure. The value 0x80004005 is larger than int.MaxValue, so
    /// unchecked is needed to reinterpret its bit pattern as a negative int.
    /// </summary>
    private const int E_FAIL = unchecked((int)0x80004005);

    internal static VaultConnectionManager GetVaultManager()
    {
        return VaultExplorerAppBase.Instance.VaultManager;
    }

    internal static void SignInApplication()
    {
        VaultExplorerAppBase.Instance.OnApplicationSignIn();
    }

    internal static void SavePersistence()
    {
        ((Connectivity.Common.ApplicationClass)ExplorerApp.Application).PersistenceObjMgr.Save();
    }

    internal static string GetPreferenceLocation(EPreferenceLocationType ePrefLocationType)
    {
        return ExplorerApp.Application.GetPreferenceLocation(ePrefLocationType);
    }

    internal static void RestoreUIRefresh(g.AutoPushPopUIRefreshHandler* handler)
    {
        // Copies only the first 8 bytes of the handler structure into the shared uiRefreshState.
        uiRefreshState = *(long*)handler;
    }

    internal static void InitializeResolver()
    {
        // Only sets the flag. A repeated call does nothing more.
        if (!resolverInitialized)
        {
            resolverInitialized = true;
        }
    }

    internal static ApprenticeProcess* InitApprenticeProcess(ApprenticeProcess* process)
    {
        *(long*)process = 0L;
        return process;
    }

    internal static void SetProjectFile(ApprenticeProcess* process, NativeString* projectFilePath)
    {
        // This forwarder and the next three share one path: get or create the holder, reinterpret
        // it as an ExtentRecord whose first 8 bytes hold the GCHandle, then call the recovered
        // managed proxy.
        GetProxy((ExtentRecord*)GetProxyHolder(process)).SetProjectFile(projectFilePath);
    }

    internal static void SetTargetFiles(ApprenticeProcess* process, NativeStringVector* targetFileNames, [MarshalAs(UnmanagedType.U1)] bool probeForNestedIpn, [MarshalAs(UnmanagedType.U1)] bool useTargetFilesPathAsCriteria)
    {
        GetProxy((ExtentRecord*)GetProxyHolder(process)).SetTargetFiles(targetFileNames, probeForNestedIpn, useTargetFilesPathAsCriteria);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsRelatedToTargetFiles(ApprenticeProcess* process, NativeString* candidate)
    {
        return GetProxy((ExtentRecord*)GetProxyHolder(process)).IsRelatedToTargetFiles(candidate);
    }

    internal static void Resolve(ApprenticeProcess* process, NativeString* projectFilePath, NativeReferenceInfo* referenceInfo)
    {
        GetProxy((ExtentRecord*)GetProxyHolder(process)).Resolve(projectFilePath, referenceInfo);
    }

    internal static ApprenticeServiceProxyHolder* GetProxyHolder(ApprenticeProcess* process)
    {
        // Lazy creation: the holder is built only when the process slot is still zero, and later
        // calls reuse the stored pointer.
        if (*(long*)process == 0L)
        {
            // 8 bytes is exactly room for the single IntPtr form of the GCHandle.
            ApprenticeServiceProxyHolder* holder = (ApprenticeServiceProxyHolder*)@new(8ul);
            bool constructed = false;
            try
            {
                // If allocation returned null, nothing is stored but constructed still becomes
                // true. Null is then written to the slot, so the slot stays 0 and the next call
                // tries again.
                if (holder != null)
                {
                    *(IntPtr*)holder = GCHandle.ToIntPtr(GCHandle.Alloc(new ApprenticeServiceProxy()));
                }
                // If GCHandle.Alloc or the proxy constructor throws, this line is skipped. The
                // finally block then frees the 8 bytes, the exception propagates, and the process
                // slot is left unchanged.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete((void*)holder, 8ul);
                }
            }
            *(ApprenticeServiceProxyHolder**)process = holder;
        }
        return *(ApprenticeServiceProxyHolder**)process;
    }

    internal static void ReleaseApprenticeProcess(ApprenticeProcess* process)
    {
        // Reads the holder pointer from the first 8 bytes of the process. A null holder skips the
        // release.
        ApprenticeServiceProxyHolder* holder = *(ApprenticeServiceProxyHolder**)process;
        if (holder != null)
        {
            // The proxy root is released before the memory holding it is deleted, because the
            // release reads the stored handle.
            ReleaseProxyRoot((msclr.ProxyRoot*)holder);
            delete((void*)holder, 8ul);
        }
    }

    [System.Security.SecuritySafeCritical]
    internal static ApprenticeServiceProxy GetProxy(ExtentRecord* record)
    {
        // Rebuilds the GCHandle from the stored 64-bit value without freeing it, so the proxy
        // stays rooted for later calls.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)record));
        return (ApprenticeServiceProxy)handle.Target;
    }

    internal static VaultFileDialog.IManagedDialogContentProvider* GetManagedDialogContentProvider()
    {
        return (VaultFileDialog.IManagedDialogContentProvider*)CreateManagedContentProvider();
    }

    internal static VaultFileDialog.IFileVersion* CreateFileVersion(VaultFileDialog.EntityManagedDialogContentProvider* provider, Connectivity.Services.Document.FileVersion pFileVersion)
    {
        // Wraps the managed file version in an entity wrapper, then exposes it through the native
        // dialog interface.
        return WrapFileVersion((IEntityUtil.IFileVersionWrapper*)IEntityUtil.Managed.CreateFileVersionWrapper(pFileVersion));
    }

    internal static VaultFileDialog.IFolder* CreateFolder(VaultFileDialog.EntityManagedDialogContentProvider* provider, Connectivity.Services.Document.Folder pFolder)
    {
        // Same two-step wrapping as CreateFileVersion, applied to a folder.
        return WrapFolder((IEntityUtil.IFolderWrapper*)IEntityUtil.Managed.CreateFolderWrapper(pFolder));
    }

    internal static VaultFileDialog.IDialogContentProvider* GetDialogContentProvider(VaultFileDialog.EntityManagedDialogContentProvider* provider)
    {
        return CreateDialogContentProvider();
    }

    internal static VaultFileSystem.PhysicalFile* GetPhysicalFile(long* masterId)
    {
        // With no active Vault document the result is null, not a lookup by master id.
        VaultFileSystem.VaultDocument* document = GetActiveVaultDocument();
        if (document != null)
        {
            return FindPhysicalFile(document, masterId);
        }
        return null;
    }

    internal static void RegisterSelectionSetListener()
    {
        // Registration happens only when both the framework context and its selection-set manager
        // exist; otherwise it silently does nothing.
        CFrameWorkContext* context = frameworkContext;
        if (context != null)
        {
            CSelectionSetManager* manager = GetSelectionSetManager(context);
            if (manager != null)
            {
                AddSelectionSetListener(manager, (CSelectionSetListener*)CreateDataCardListener());
            }
        }
    }

    internal static void UnregisterSelectionSetListener([MarshalAs(UnmanagedType.U1)] bool lastInstance)
    {
        CFrameWorkContext* context = frameworkContext;
        if (context != null)
        {
            CSelectionSetManager* manager = GetSelectionSetManager(context);
            if (manager != null)
            {
                // Always detaches the shared dataCardListener, but frees it only for the last
                // instance, so other instances keep using it.
                RemoveSelectionSetListener(manager, (CSelectionSetListener*)dataCardListener);
                if (lastInstance)
                {
                    ReleaseDataCardListener();
                }
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DataCardOnSelectionEvent(CDataCardSelectionSetListener* listener, int eventCode)
    {
        // Accepts every event code unconditionally.
        return true;
    }

    internal static int DataCardCheckStatus(CDataCardCmdHdr* handler)
    {
        return 0;
    }

    internal static int DataCardUpdateStatus(CDataCardCmdHdr* handler)
    {
        return 0;
    }

    internal static int DataCardGetTagInfo(CDataCardCmdHdr* handler, int* iTagNo, ATL.NativeStringBuffer** pTagNames, CStringList* strVaultInfoLst)
    {
        // Tag information is never supplied: the call reports E_FAIL and leaves the out parameters
        // untouched.
        return E_FAIL;
    }

    internal static int DataCardGetVersionInfo(CDataCardCmdHdr* handler, CStringList* strVaultInfoLst, ATL.NativeStringBuffer* strVersion)
    {
        return 0;
    }

    internal static long DataCardCommandFlags(CDataCardCmdHdr* handler)
    {
        // Each handler type gets its own single flag bit, 36 through 40. For example 1L << 36 is
        // 68719476736, which needs a long because it lies above bit 31.
        return 1L << 36;
    }

    internal static long DataCardTopCommandFlags(CDataCardTopCmdHdr* handler)
    {
        return 1L << 37;
    }

    internal static int InContextExecute(CInContextCmdHdr* handler)
    {
        // Starting at E_FAIL means a caught exception still makes the method return failure.
        int result = E_FAIL;
        try
        {
            // Preparation runs before the document lookup, so it happens even when no document is
            // found.
            PrepareInContextCommand();
            VaultFileSystem.VaultDocument* document = GetActiveVaultDocument();
            if (document == null)
            {
                return E_FAIL;
            }
            if (!IsDocumentReady(document, -1))
            {
                return E_FAIL;
            }
            // Picks the implementation mapped to this document's context and returns that
            // command's status code.
            result = CDataMappingContextMapper.GetInstance().GetImplForContext(document, true).ExecuteVaultCmd();
        }
        catch (Exception ex)
        {
            // The exception is shown to the user and swallowed, so the native caller sees only the
            // E_FAIL result.
            Library.ShowError(ex, "");
        }
        return result;
    }

    internal static int InContextCheckStatus(CInContextCmdHdr* handler)
    {
        // Reports status 0 every time; InContextUpdateStatus does the same.
        return 0;
    }

    internal static int InContextUpdateStatus(CInContextCmdHdr* handler)
    {
        return 0;
    }

    internal static int InContextGetTagInfo(CInContextCmdHdr* handler, int* iTagNo, ATL.NativeStringBuffer** pTagNames, CStringList* strVaultInfoLst)
    {
        return E_FAIL;
    }

    internal static int InContextGetVersionInfo(CInContextCmdHdr* handler, CStringList* strVaultInfoLst, ATL.NativeStringBuffer* strVersion)
    {
        return 0;
    }

    /// <summary>
    /// Bit 38, distinct from the data-card bits 36 and 37.
    /// </summary>
    internal static long InContextCommandFlags(CInContextCmdHdr* handler)
    {
        return 1L << 38;
    }

    internal static long RevisionBlockCommandFlags(CRevisionBlockCmdHdr* handler)
    {
        return 1L << 39;
    }

    internal static long RevisionBlockTableNodeCommandFlags(CRevisionBlockTableNodeCmdHdr* handler)
    {
        return 1L << 40;
    }

    internal static void DestroyShowDetailsProCmdHdr(CShowDetailsProCmdHdr* handler)
    {
        // These three destroy functions cast their specific handler to the shared base type and
        // call the same destroy routine.
        DestroyShowDetailsCmdHdr((CShowDetailsCmdHdr*)handler);
    }

    internal static void DestroyShowDetailsCollCmdHdr(CShowDetailsCollCmdHdr* handler)
    {
        DestroyShowDetailsCmdHdr((CShowDetailsCmdHdr*)handler);
    }

    internal static void DestroyShowDetailsPSCmdHdr(CShowDetailsPSCmdHdr* handler)
    {
        DestroyShowDetailsCmdHdr((CShowDetailsCmdHdr*)handler);
    }
}
