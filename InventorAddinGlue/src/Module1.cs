/*
 * Bridges native add-in code and managed Vault and Inventor services through static helpers that
 * take raw pointers to native records. Many of these records keep a GCHandle in their first eight
 * bytes. For each record kind, the Alloc, Set, Get and Free helpers must run in that order so the
 * managed object (event sink, change-category command or owner window) stays reachable and is
 * released exactly once. Most calls into managed singletons, such as the security and UI helpers,
 * sit inside try/catch, so a failure returns false or does nothing instead of reaching the native
 * caller. The container section sizes native element arrays through one shared allocator that
 * checks for multiplication overflow and switches to a large-block path at 4096 bytes.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.InCAD.API;
using Connectivity.InventorAddin.EdmAddin;
using NativeLayouts;

internal partial class Module1
{
    /// <summary>
    /// Standard out-of-memory HRESULT. ThrowAfxHresult compares against it to choose the MFC memory
    /// exception over the generic OLE exception.
    /// </summary>
    private const int E_OUTOFMEMORY = unchecked((int)0x8007000E);
    /// <summary>
    /// Win32 RT_BITMAP resource type, passed as an integer resource pointer when looking up which
    /// module holds a bitmap.
    /// </summary>
    private const int ResourceTypeBitmap = 2;

    #region Runtime helpers

    internal static unsafe void RaiseNativeException(uint exceptionCode, uint exceptionFlags)
    {
        // Raises a structured exception with zero arguments and a null argument array. The flags
        // decide whether the exception can be continued.
        RaiseException(exceptionCode, exceptionFlags, 0u, null);
    }

    internal static void ThrowAfxHresult(int hr)
    {
        // Out-of-memory becomes the MFC memory exception, which throws, so the OLE exception
        // carrying hr is reached only for every other code.
        if (hr == E_OUTOFMEMORY)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    /// <summary>
    /// Leaves the section untouched. The spin-count initializer is called in
    /// TryEnterCriticalSection below.
    /// </summary>
    internal static unsafe void InitCriticalSection(ATL.CComCriticalSection* section)
    {
    }

    internal static unsafe int TryEnterCriticalSection(ATL.CComCriticalSection* section)
    {
        int hr = 0;
        // Initializes with spin count 0 and flags 0. Only a zero return, meaning failure, causes
        // the Win32 error to be read and converted, so success returns 0.
        if (InitCriticalSectionSpin((_RTL_CRITICAL_SECTION*)section, 0u, 0u) == 0)
        {
            uint error = GetLastError();
            // Follows HRESULT_FROM_WIN32: values that are zero or negative when read as int pass
            // through unchanged. Otherwise the low 16 bits are placed under the 0x8007 prefix, so
            // error 8 becomes 0x80070008.
            if ((int)error <= 0)
            {
                hr = (int)error;
            }
            else
            {
                hr = (int)((error & 0xFFFFu) | 0x80070000u);
            }
        }
        return hr;
    }

    internal static unsafe char* CopyBstr(ATL.CComBSTR* bstr)
    {
        // The BSTR pointer is the first field of the CComBSTR.
        char* source = *(char**)bstr;
        if (source == null)
        {
            return null;
        }
        // Copies by byte length instead of scanning for a terminator, so embedded nulls and odd
        // byte counts survive. The new BSTR belongs to the caller and must be released with
        // SysFreeString. A null source gives null, not an empty string.
        return SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
    }

    internal static unsafe void RegisterAtexitHandler()
    {
        // Adds ShutdownModule to the managed-module atexit list so it runs at module teardown.
        // Calling this twice registers it twice.
        delegate*<void> callback = &ShutdownModule;
        _atexit_m(callback);
    }

    internal static unsafe void FreeBstr(ATL.CComBSTR* bstr)
    {
        // Frees the BSTR stored in the first field. Callers must not read or free this CComBSTR
        // again after the call.
        SysFreeString(*(char**)bstr);
    }

    internal static unsafe void ClearVariant(ATL.CComVariant* variant)
    {
        VariantClear((tagVARIANT*)variant);
    }

    internal static unsafe void FreeBstrT(_bstr_t* bstr)
    {
        void* data = *(void**)bstr;
        // Zeroing the pointer after release leaves the _bstr_t empty and makes a second call a
        // no-op.
        if (data != null)
        {
            ReleaseBstrData(data);
            *(long*)bstr = 0L;
        }
    }

    internal static unsafe void ClearVariantT(_variant_t* variant)
    {
        VariantClear((tagVARIANT*)variant);
    }

    internal static unsafe void DeletePointer(void* pointer)
    {
        // Uses scalar operator delete, so only memory obtained from the matching operator new may
        // be passed.
        OperatorDelete(pointer);
    }

    internal static unsafe void ReleaseCObject(CObject* obj)
    {
    }

    internal static unsafe int LoadBitmapResource(CBitmap* bitmap, uint nIDResource)
    {
        // MAKEINTRESOURCE-style cast: only the low 16 bits of the id survive, so 0x10065 is looked
        // up as 0x65.
        char* resourceName = (char*)(ushort)nIDResource;
        // AfxFindResourceHandle picks the module that holds a bitmap with this id, and LoadBitmapW
        // loads it from that module. The resulting HBITMAP is attached to the CBitmap, and the
        // attach result is returned.
        return AttachGdiObject((CGdiObject*)bitmap, (void*)LoadBitmapW(AfxFindResourceHandle(resourceName, (char*)ResourceTypeBitmap), resourceName));
    }

    internal static unsafe VaultFileSystem.KnowledgeVault* GetKnowledgeVault()
    {
        // Returns the shared KnowledgeVault pointer unchanged.
        return GetKnowledgeVaultInstance();
    }

    #endregion

    #region Security

    internal static void InitEdmSecurity(int majorVer)
    {
        // Forwards the version number unchanged. Unlike most helpers here, exceptions from Init
        // reach the caller.
        EdmSecurity.Init(majorVer);
    }

    /// <summary>
    /// Executes the Login button on the Vault PDM Dialog and establishes the current Vault Context.
    /// </summary>
    internal static unsafe void LoginEdmSecurity(EdmSecurityWrapper* wrapper, [MarshalAs(UnmanagedType.U1)] bool executeTranscript)
    {
        // The wrapper pointer is not used, and true is always passed as the first argument.
        // Exceptions are not caught here.
        EdmSecurity.Instance.OnLoginButtonExecute(true, executeTranscript);
    }

    /// <summary>
    /// Executes the Logout button on the Vault PDM Dialog and reset the current Vault Context.
    /// </summary>
    internal static unsafe void LogoutEdmSecurity(EdmSecurityWrapper* wrapper)
    {
        // The wrapper pointer is not used, and true is always passed. Exceptions propagate to the
        // caller.
        EdmSecurity.Instance.OnLogoutButtonExecute(true);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsReplicationEnabled(EdmSecurityWrapper* wrapper)
    {
        // Any exception is reported as false, so callers cannot tell a disabled feature from a
        // failed check.
        try
        {
            return EdmSecurity.Instance.IsReplicationEnabled();
        }
        catch (Exception)
        {
        }
        return false;
    }

    internal static unsafe void ExecuteSafeFr(EdmSecurityWrapper* wrapper)
    {
        // The transient property definition is set first. If that throws, the occurrence settings
        // are not shown and the exception is swallowed, so native callers see no failure.
        try
        {
            SetTransientPropertyDefinition(wrapper);
            ShowOccurrenceSetting_Internal(wrapper);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Same two-step, exception-swallowing pattern as ExecuteSafeFr, but ends by showing the
    /// variant creation setting.
    /// </summary>
    internal static unsafe void ExecuteSafeFs(EdmSecurityWrapper* wrapper)
    {
        try
        {
            SetTransientPropertyDefinition(wrapper);
            ShowVariantCreationSetting_Internal(wrapper);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Same pattern, ending with the custom property mapping setting.
    /// </summary>
    internal static unsafe void ExecuteSafeFt(EdmSecurityWrapper* wrapper)
    {
        try
        {
            SetTransientPropertyDefinition(wrapper);
            ShowCustomProperyMapingSetting_Internal(wrapper);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Same pattern, ending with the formatting setting.
    /// </summary>
    internal static unsafe void ExecuteSafeFu(EdmSecurityWrapper* wrapper)
    {
        try
        {
            SetTransientPropertyDefinition(wrapper);
            ShowFormattingSetting_Internal(wrapper);
        }
        catch (Exception)
        {
        }
    }

    internal static unsafe void ExecuteSafeFv(EdmSecurityWrapper* wrapper)
    {
        try
        {
            // Unlike the other ExecuteSafe helpers, this one sets no property definition before
            // showing the backup folder.
            ShowBackupOccurrenceFolder(wrapper);
        }
        catch (Exception)
        {
        }
    }

    #endregion

    #region Managed handles

    [SecuritySafeCritical]
    internal static unsafe EventSink GetEventSink(BranchRecord* record)
    {
        // Rebuilds the GCHandle from the int64 in the record's first eight bytes without
        // allocating. The cast throws InvalidCastException if the target is not an EventSink, and
        // a null target returns null.
        GCHandle handle = (GCHandle)new IntPtr(*(long*)record);
        return (EventSink)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe BranchRecord* SetEventSink(BranchRecord* record, EventSink sink)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)record);
        // Retargets the existing handle instead of allocating a new one, so repeated sets keep one
        // handle per record.
        handle.Target = sink;
        return record;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeGcHandle(BranchRecord* record)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)record);
        // After the handle is freed and the slot zeroed, Get and Set must not be called on this
        // record until AllocGcHandle runs again.
        handle.Free();
        *(long*)record = 0L;
    }

    /// <summary>
    /// Allocates a strong handle with a null target and stores it as an int64, for SetEventSink to
    /// fill later. The record must not already hold a live handle, because the old value is
    /// overwritten.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe BranchRecord* AllocGcHandle(BranchRecord* record)
    {
        *(long*)record = ((IntPtr)GCHandle.Alloc(null)).ToInt64();
        return record;
    }

    [SecuritySafeCritical]
    internal static unsafe object GetGcHandleTarget(HandleRecord* record)
    {
        // Returns the target without a cast, for records whose target type varies.
        GCHandle handle = (GCHandle)new IntPtr(*(long*)record);
        return handle.Target;
    }

    internal static unsafe HandleRecord* CopyGcHandle(HandleRecord* target, HandleRecord* source)
    {
        // Allocates a second strong handle to the same object instead of sharing the source
        // handle, so source and target must each be freed with FreeGcHandleSlot.
        GCHandle sourceHandle = (GCHandle)new IntPtr(*(long*)source);
        *(long*)target = ((IntPtr)GCHandle.Alloc(sourceHandle.Target)).ToInt64();
        return target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeGcHandleSlot(HandleRecord* record)
    {
        // Frees the handle and zeroes the slot, following the same contract as FreeGcHandle.
        GCHandle handle = (GCHandle)new IntPtr(*(long*)record);
        handle.Free();
        *(long*)record = 0L;
    }

    internal static unsafe void FreeHandleBlock(NativeRecord8F* block)
    {
        // The block's first field points to a 16-byte Impl whose own first field is the GCHandle
        // slot. The handle is freed before that memory is deleted, and a null Impl is skipped.
        EdmSecurityWrapper.Impl* impl = *(EdmSecurityWrapper.Impl**)block;
        if (impl != null)
        {
            FreeGcHandle((BranchRecord*)impl);
            OperatorDelete(impl, 16ul);
        }
    }

    #endregion

    #region UI helper

    internal static unsafe UIHelperWrapper* GetUIHelper(UIHelperWrapper* helper)
    {
        // Returns the pointer it is given; no other helper object is created or looked up.
        return helper;
    }

    internal static unsafe void DisposeUIHelper(UIHelperWrapper* helper)
    {
    }

    /// <summary>
    /// Called when the Ribbon tab visibility has changed.
    /// </summary>
    internal static unsafe void SetRibbonTabVisibility(UIHelperWrapper* helper, NativeString* toBeHiddenTabId, NativeString* toBeVisibleTabId)
    {
        try
        {
            // Both native tab ids are converted to managed strings before the call. Exceptions
            // from the conversion or from UIHelper are swallowed.
            UIHelper.Instance.OnRibbonTabVisibilityChanged(ToManagedString(toBeHiddenTabId), ToManagedString(toBeVisibleTabId));
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Determines whether VDS panel is populated
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVdsAvailable(UIHelperWrapper* helper)
    {
        // Starts at false, so a thrown exception reports VDS as unavailable.
        bool val = false;
        try
        {
            val = UIHelper.Instance.IsVdsAvailable();
        }
        catch (Exception)
        {
        }
        return val;
    }

    /// <summary>
    /// Set true to enable VDS; false otherwise.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetVdsEnable(UIHelperWrapper* helper, [MarshalAs(UnmanagedType.U1)] bool enable)
    {
        bool val = false;
        try
        {
            // Returns what UIHelper reports for the request, or false if it throws.
            val = UIHelper.Instance.SetVdsEnable(enable);
        }
        catch (Exception)
        {
        }
        return val;
    }

    /// <summary>
    /// Determines whether VDS has been loaded
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVdsLoaded(UIHelperWrapper* helper)
    {
        bool val = false;
        try
        {
            // Same pattern: false unless UIHelper returns true without throwing.
            val = UIHelper.Instance.IsVdsLoaded();
        }
        catch (Exception)
        {
        }
        return val;
    }

    #endregion

    #region Copy design

    internal static unsafe void DeleteCopyDesignCmd(CCopyDesignProCmdHdr* handler)
    {
        // The pro handler is destroyed through its base copy-design handler type.
        DestroyCopyDesignCmd((CCopyDesignCmdHdr*)handler);
    }

    internal static unsafe long GetCopyDesignFlag(CCopyDesignCmdHdr* handler)
    {
        // The handler is not read. Every call returns the same value, which has only bit 52 set.
        return 4503599627370496L;
    }

    #endregion

    #region Change category

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ExecuteChangeCategory(ChangeCategory.Impl* impl)
    {
        // Runs the stored command only while a connected Vault session exists. Without one,
        // nothing runs and false is returned.
        if (GetActiveConnection(impl) != null)
        {
            // The Impl is read as a LinkRecord, so its first eight bytes must hold a handle filled
            // by SetChangeCategoryCommand.
            return GetChangeCategoryCommand((LinkRecord*)impl).Execute();
        }
        return false;
    }

    internal static unsafe Connection GetActiveConnection(ChangeCategory.Impl* impl)
    {
        // A missing session and a disconnected session both give null, so callers need only a null
        // check.
        if (Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection != null && Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.IsConnected)
        {
            return Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.Connection;
        }
        return null;
    }

    internal static unsafe void ApplyChangeCategoryToFiles(CChangeCategoryCmdHdr* handler, NativeRecord24S* files)
    {
        // Refreshes only when an application object exists and reports itself ready; otherwise the
        // files are left untouched. The false, true and null arguments are fixed for every call.
        if (CadApplication != null && IsCadApplicationReady(CadApplication))
        {
            RefreshFiles(CadApplication, files, false, true, null);
        }
    }

    internal static unsafe long GetChangeCategoryFlag(CChangeCategoryCmdHdr* handler)
    {
        // The handler is not read; the value has only bit 44 set.
        return 17592186044416L;
    }

    internal static unsafe long GetChangeCategoryTopFlag(CChangeCategoryTopCmdHdr* handler)
    {
        // The handler is not read; the value has only bit 45 set.
        return 35184372088832L;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsChangeCategoryTopEnabled(CChangeCategoryTopCmdHdr* handler)
    {
        // Always reports the top-level change-category command as disabled.
        return false;
    }

    [SecuritySafeCritical]
    internal static unsafe FileChangeCategoryCommand GetChangeCategoryCommand(LinkRecord* record)
    {
        // Same handle layout as the other record kinds; the cast throws if the target is not a
        // FileChangeCategoryCommand.
        GCHandle handle = (GCHandle)new IntPtr(*(long*)record);
        return (FileChangeCategoryCommand)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe LinkRecord* SetChangeCategoryCommand(LinkRecord* record, FileChangeCategoryCommand command)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)record);
        handle.Target = command;
        return record;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeChangeCategoryHandle(LinkRecord* record)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)record);
        handle.Free();
        *(long*)record = 0L;
    }

    /// <summary>
    /// Allocates a strong handle with a null target, for SetChangeCategoryCommand to fill.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe LinkRecord* AllocChangeCategoryHandle(LinkRecord* record)
    {
        *(long*)record = ((IntPtr)GCHandle.Alloc(null)).ToInt64();
        return record;
    }

    internal static unsafe void ReleaseChangeCategoryLt(ChangeCategoryPointer* pointer)
    {
        // If present, the Impl is deleted through its deleting helper with flag 1. A null pointer
        // is skipped.
        ChangeCategory.Impl* impl = *(ChangeCategory.Impl**)pointer;
        if (impl != null)
        {
            DeleteChangeCategoryImpl(impl, 1u);
        }
    }

    #endregion

    #region Owner window

    internal static unsafe void SetOwnerWindow(msclr.AutoWindow* owner, Window newWindow)
    {
        // Passing the current window does nothing. A different window causes the old one to be
        // disposed if it implements IDisposable. Passing null disposes the current window and
        // stores null.
        Window current = GetOwnerWindow((MutexRecord*)owner);
        if (current != newWindow)
        {
            if (current != null)
            {
                IDisposable disposable = current as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            // Stores the new window in the existing handle, so the handle must already be
            // allocated.
            SetWindowTarget((MutexRecord*)owner, newWindow);
        }
    }

    [SecuritySafeCritical]
    internal static unsafe Window GetOwnerWindow(MutexRecord* record)
    {
        // The cast throws if the handle's target is not a Window.
        GCHandle handle = (GCHandle)new IntPtr(*(long*)record);
        return (Window)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe MutexRecord* SetWindowTarget(MutexRecord* record, Window window)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)record);
        handle.Target = window;
        return record;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeWindowHandle(MutexRecord* record)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)record);
        handle.Free();
        *(long*)record = 0L;
    }

    #endregion

    #region Select entity dialog defaults

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool OnSelectEntityOk(VaultFileDialog.VaultSelectEntityDialog* dialog, [MarshalAs(UnmanagedType.U1)] bool buttonState)
    {
        // Returns true without acting, like the other select-entity callbacks in this region.
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool OnSelectEntityCancel(VaultFileDialog.VaultSelectEntityDialog* dialog, [MarshalAs(UnmanagedType.U1)] bool buttonState)
    {
        return true;
    }

    /// <summary>
    /// The chosen temp path and iteration id are not used.
    /// </summary>
    internal static unsafe void OnSelectEntityFileChosen(VaultFileDialog.VaultSelectEntityDialog* dialog, NativeString* sTempFileFullPath, long vaultIterationId)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool OnSelectEntityApply(VaultFileDialog.VaultSelectEntityDialog* dialog, [MarshalAs(UnmanagedType.U1)] bool buttonState)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool OnSelectEntityHelp(VaultFileDialog.VaultSelectEntityDialog* dialog, [MarshalAs(UnmanagedType.U1)] bool buttonState)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool OnSelectEntityPathChanged(VaultFileDialog.VaultSelectEntityDialog* dialog, NativeString* sParentPath)
    {
        return true;
    }

    internal static unsafe void SetIMateOptions(VaultFileDialog.VaultSelectEntityDialog* dialog, [MarshalAs(UnmanagedType.U1)] bool bUseiMate, [MarshalAs(UnmanagedType.U1)] bool bGenerateiMateResult)
    {
    }

    internal static unsafe void RefreshSelectEntityDialog(VaultFileDialog.VaultSelectEntityDialog* dialog)
    {
    }

    internal static unsafe void SetDialogMode(VaultFileDialog.VaultSelectEntityDialog* dialog, VaultFileDialog.EDialogMode* dlgMode)
    {
    }

    internal static unsafe void SetPredefinedFilters(VaultFileDialog.VaultSelectEntityDialog* dialog, NativeRecord24AA* preDefinedFilters)
    {
    }

    internal static unsafe void ResetSelectEntityDialog(VaultFileDialog.VaultSelectEntityDialog* dialog)
    {
    }

    #endregion

    #region Native containers

    private static unsafe void* AllocateElements(ulong count, ulong elementSize)
    {
        // Rejects counts whose byte size would overflow 64 bits, checking before multiplying. Each
        // caller here passes a nonzero constant element size, so the division is defined.
        if (count > ulong.MaxValue / elementSize)
        {
            ThrowBadArrayNewLength();
        }
        ulong size = count * elementSize;
        // Requests of 4096 bytes or more go to the large-block allocator, smaller nonzero requests
        // to operator new, and zero returns null. For 480-byte proxy files, 8 elements (3840
        // bytes) use operator new and 9 elements (4320 bytes) use the large-block path.
        if (size >= 4096ul)
        {
            return AllocateLargeBlock(size);
        }
        if (size != 0ul)
        {
            return OperatorNew(size);
        }
        return null;
    }

    internal static unsafe void ClearBuffer(NativeRecord24AA* buffer)
    {
        ReleaseStorage(buffer);
    }

    internal static unsafe void ReleaseBx(StringBase* value)
    {
    }

    internal static unsafe void ReleaseBxty(StringStorage._Bxty* storage)
    {
    }

    internal static unsafe ulong MaxSizeBo(NativeString* value)
    {
        // Fixed limit of 2^63 - 2 elements; the string is not read.
        return 9223372036854775806ul;
    }

    internal static unsafe char* AllocWCharArray(WCharAllocator* allocator, ulong count)
    {
        // Two bytes per UTF-16 char, so 2048 chars reach the large-block threshold.
        return (char*)AllocateElements(count, 2ul);
    }

    internal static unsafe void FreeCharBuffer(BufferGuard* guard)
    {
        // The guard holds its buffer in its first field; a null guard releases nothing.
        NativeRecord24AA* buffer = *(NativeRecord24AA**)guard;
        if (buffer != null)
        {
            ReleaseStorage(buffer);
        }
    }

    internal static unsafe NativeString* AllocBoArray(StringAllocator* allocator, ulong count)
    {
        return (NativeString*)AllocateElements(count, 32ul);
    }

    internal static unsafe void ReleaseBz(StringVectorBase* vector)
    {
    }

    internal static unsafe MapEntryAllocator* CastToFk(MapAllocatorSource* source)
    {
        return (MapEntryAllocator*)source;
    }

    internal static unsafe void ReleaseCbBxty(WideStringStorage._Bxty* storage)
    {
    }

    internal static unsafe ulong MaxSizeBn(WideString* value)
    {
        // Fixed limit of 2^63 - 1; the argument is not read.
        return 9223372036854775807ul;
    }

    /// <summary>
    /// Stores only the node pointer in the iterator's first field; the list argument is not kept.
    /// </summary>
    internal static unsafe ListIterator* SetNodeList(ListIterator* iterator, ListNode* node, NodeList* list)
    {
        *(ListNode**)iterator = node;
        return iterator;
    }

    internal static unsafe ListNode* AllocFoArray(ListNodeAllocator* allocator, ulong count)
    {
        // At 96 bytes per node, a count of 43 gives 4128 bytes and takes the large-block path.
        return (ListNode*)AllocateElements(count, 96ul);
    }

    internal static unsafe MapEntry* AllocFeArray(MapEntryAllocator* allocator, ulong count)
    {
        return (MapEntry*)AllocateElements(count, 128ul);
    }

    internal static unsafe void DestroyFz(MapTable* table)
    {
        DestroyMapTableBase((MapTableBase*)table);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessBo(NativeString* left, NativeString* right)
    {
        // True only when CompareStrings returns a negative value, giving a strict less-than.
        return CompareStrings(left, right) < 0;
    }

    internal static unsafe void ReleaseHk(NativeRecord24S* vector)
    {
        TidyPhysicalFileVector(vector);
    }

    internal static unsafe PairAllocator* CastToIo(PairAllocatorSource* source)
    {
        return (PairAllocator*)source;
    }

    internal static unsafe void ReleasePhysicalFiles(VaultFileSystem.PhysicalFile** first, VaultFileSystem.PhysicalFile** last, PhysicalFileAllocator* allocator)
    {
    }

    internal static unsafe void FreeJh(FileRecordGuard* guard)
    {
        // The guard's first field holds the records, and tidying happens only when that field is
        // non-null. The other Free guards below follow the same rule.
        void* records = *(void**)guard;
        if (records != null)
        {
            TidyFileRecords(records);
        }
    }

    internal static unsafe void FreeJi(PhysicalFileVectorGuard* guard)
    {
        NativeRecord24S* vector = *(NativeRecord24S**)guard;
        if (vector != null)
        {
            TidyPhysicalFileVector(vector);
        }
    }

    internal static unsafe void FreeJk(PairRecordGuard* guard)
    {
        void* records = *(void**)guard;
        if (records != null)
        {
            TidyPairRecords(records);
        }
    }

    internal static unsafe TreeNode* AllocHzArray(TreeNodeAllocator* allocator, ulong count)
    {
        return (TreeNode*)AllocateElements(count, 40ul);
    }

    internal static unsafe CRestrictionPair* AllocRestrictionPairs(RestrictionPairAllocator* allocator, ulong count)
    {
        return (CRestrictionPair*)AllocateElements(count, 16ul);
    }

    internal static unsafe VaultFileSystem.PhysicalFile** AllocPhysicalFilePtrs(PhysicalFileAllocator* allocator, ulong count)
    {
        return (VaultFileSystem.PhysicalFile**)AllocateElements(count, 8ul);
    }

    internal static unsafe ATL.NativeStringBuffer* AllocBpArray(StringBufferAllocator* allocator, ulong count)
    {
        return (ATL.NativeStringBuffer*)AllocateElements(count, 8ul);
    }

    internal static unsafe void ReleaseJr(TreeValue* value)
    {
    }

    internal static unsafe PairEntry* AllocJaArray(PairAllocator* allocator, ulong count)
    {
        return (PairEntry*)AllocateElements(count, 48ul);
    }

    internal static unsafe void SwapGuNodes(HashList* list)
    {
        // The same address is passed as both the node list and its allocator.
        TidyHashList((HashNodeList*)list, (HashNodeAllocator*)list);
    }

    internal static unsafe void ReleaseHt(HashTable* table)
    {
        DestroyHashTable(table);
    }

    internal static unsafe void ReleaseHu(HashBuckets* buckets)
    {
        DestroyHashBuckets(buckets);
    }

    internal static unsafe HashIterator* SetGsNode(HashIterator* iterator, HashNode* node, HashNodeList* list)
    {
        *(HashNode**)iterator = node;
        return iterator;
    }

    internal static unsafe void FreeClearGuard(HashListOwner._Clear_guard* guard)
    {
        void* nodes = *(void**)guard;
        if (nodes != null)
        {
            FreeHashNodes(nodes);
        }
    }

    /// <summary>
    /// The new head from CreateHashHead replaces the first field. Any head already stored there is
    /// overwritten, so it must have been released first.
    /// </summary>
    internal static unsafe void ResetHn(HashListHead* head)
    {
        *(HashNode**)head = CreateHashHead((HashNodeAllocator*)head);
    }

    internal static unsafe Bucket* AllocIyArray(BucketAllocator* allocator, ulong count)
    {
        return (Bucket*)AllocateElements(count, 8ul);
    }

    internal static unsafe void ReleaseKu(HashValue* value)
    {
    }

    internal static unsafe HashNode* AllocJgArray(HashNodeAllocator* allocator, ulong count)
    {
        return (HashNode*)AllocateElements(count, 40ul);
    }

    internal static unsafe EntryNode* AllocJeArray(EntryAllocator* allocator, ulong count)
    {
        return (EntryNode*)AllocateElements(count, 48ul);
    }

    internal static unsafe void SortLg(CategoryVector* vector)
    {
        // The vector is passed as both its base and its allocator.
        TidyCategoryVector((CategoryVectorBase*)vector, (CategoryAllocator*)vector);
    }

    internal static unsafe void AddPhysicalFiles(NativeRecord24S* vector, VaultFileSystem.PhysicalFile** files)
    {
        AppendPhysicalFiles(vector, files);
    }

    internal static unsafe void ReleaseHm(NativeRecord24R* record)
    {
        TidyNativeRecord24R(record);
    }

    internal static unsafe void ReleaseKa(NativeRecord24E* record)
    {
        TidyNativeRecord24E(record);
    }

    /// <summary>
    /// Stores only the element pointer in the iterator; the container argument is not kept.
    /// </summary>
    internal static unsafe PhysicalFileIterator* SetLmArg(PhysicalFileIterator* iterator, VaultFileSystem.PhysicalFile** argument, _Container_base0* vector)
    {
        *(VaultFileSystem.PhysicalFile***)iterator = argument;
        return iterator;
    }

    internal static unsafe CategoryAllocator* CastToLo(CategoryAllocatorSource* source)
    {
        return (CategoryAllocator*)source;
    }

    internal static unsafe void ReleaseFiles(VaultFileSystem.File** first, VaultFileSystem.File** last, FileAllocator* allocator)
    {
    }

    internal static unsafe CategoryEntry* AllocLkArray(CategoryAllocator* allocator, ulong count)
    {
        return (CategoryEntry*)AllocateElements(count, 48ul);
    }

    internal static unsafe void FreeLu(NativeRecord24RGuard* guard)
    {
        NativeRecord24R* record = *(NativeRecord24R**)guard;
        if (record != null)
        {
            TidyNativeRecord24R(record);
        }
    }

    internal static unsafe VaultFileSystem.File** AllocFileArray(FileAllocator* allocator, ulong count)
    {
        return (VaultFileSystem.File**)AllocateElements(count, 8ul);
    }

    internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.File* AllocProxyFileArray(ProxyFileAllocator* allocator, ulong count)
    {
        // 480 bytes per proxy file, the largest element size here.
        return (Connectivity.Web.Services.Unmanaged.Proxy.File*)AllocateElements(count, 480ul);
    }

    internal static unsafe void ReleaseLs(ChangeCategoryHolder* holder)
    {
    }

    internal static unsafe void ReleaseJz(ProxyFileVector* vector)
    {
    }

    internal static unsafe void ReleaseLx(SharedPointer* pointer)
    {
        // Shared and weak pointers both go through one release routine on their common base.
        ReleaseSharedPointer((SharedPointerBase*)pointer);
    }

    internal static unsafe void ReleaseLz(WeakPointer* pointer)
    {
        ReleaseSharedPointer((SharedPointerBase*)pointer);
    }

    internal static unsafe void ReleaseRefCount(_Ref_count_base* counter)
    {
    }

    internal static unsafe void SetHpValue(StringBufferVector* vector, ATL.NativeStringBuffer* buffer)
    {
        AssignStringBuffer(vector, buffer);
    }

    internal static unsafe PropertyDefinitionIterator* SetPropertyDefinitionArg(PropertyDefinitionIterator* iterator, Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* argument, _Container_base0* vector)
    {
        *(Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition**)iterator = argument;
        return iterator;
    }

    internal static unsafe void ReleaseMm(DialogFilterVector* vector)
    {
    }

    internal static unsafe void ReleaseMo(DialogFilterPair* pair)
    {
    }

    internal static unsafe void ReleaseMq(DialogFilterList* list)
    {
    }

    internal static unsafe void ReleaseHs(NativeRecord24P* record)
    {
        DestroyNativeRecord24P(record);
    }

    internal static unsafe void ReleaseNa(NativeRecord24N* record)
    {
        DestroyNativeRecord24N(record);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualBo(NativeString* left, NativeString* right)
    {
        // Negation of AreStringsEqual.
        return !AreStringsEqual(left, right);
    }

    internal static unsafe void ReleaseNe(NativeRecord24D* record)
    {
        DestroyNativeRecord24D(record);
    }

    internal static unsafe void ReleaseNj(ContainerProxyOwner* owner)
    {
        // Iterators are orphaned while the proxy is still attached. The slot is then zeroed before
        // the 16-byte proxy is deleted, so the owner never points at freed memory.
        OrphanIterators(owner);
        _Container_proxy* proxy = *(_Container_proxy**)owner;
        *(long*)owner = 0L;
        OperatorDelete(proxy, 16ul);
    }

    internal static unsafe void ReleaseMy(NativeRecord24L* record)
    {
        DestroyNativeRecord24L(record);
    }

    internal static unsafe void FreeNo(ContainerProxyGuard* guard)
    {
        void* proxy = *(void**)guard;
        if (proxy != null)
        {
            OperatorDelete(proxy, 16ul);
        }
    }

    internal static unsafe StringIterator* SetNlArg(StringIterator* iterator, NativeString* argument, _Container_base0* vector)
    {
        *(NativeString**)iterator = argument;
        return iterator;
    }

    internal static unsafe _Container_proxy* AllocContainerProxy(ContainerProxyAllocator* allocator, ulong count)
    {
        return (_Container_proxy*)AllocateElements(count, 16ul);
    }

    internal static unsafe void FreeNt(ContainerProxyCleanup* cleanup)
    {
        // Only orphans iterators; the proxy memory is not deleted here.
        ContainerProxyOwner* owner = *(ContainerProxyOwner**)cleanup;
        if (owner != null)
        {
            OrphanIterators(owner);
        }
    }

    internal static unsafe NodePair* AllocNnArray(NodePairAllocator* allocator, ulong count)
    {
        return (NodePair*)AllocateElements(count, 16ul);
    }

    internal static unsafe NodePair** AllocNnPointerArray(NodePairPointerAllocator* allocator, ulong count)
    {
        return (NodePair**)AllocateElements(count, 8ul);
    }

    internal static unsafe NodePair** CopyNnRange(NodePair** first, NodePair** last, NodePair** destination)
    {
        // Copying and moving both end in MoveNodePairPointers, and its result is returned.
        return MoveNnRange(first, last, destination);
    }

    internal static unsafe VaultFileDialog.ComponentInfo* AllocComponentInfos(ComponentInfoAllocator* allocator, ulong count)
    {
        // At 120 bytes per ComponentInfo, 34 elements (4080 bytes) use operator new and 35
        // elements (4200 bytes) use the large-block path.
        return (VaultFileDialog.ComponentInfo*)AllocateElements(count, 120ul);
    }

    internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp* AllocCompWritebackProps(CompWritebackPropAllocator* allocator, ulong count)
    {
        // At 160 bytes each, 25 elements (4000 bytes) stay below the threshold and 26 elements
        // (4160 bytes) do not.
        return (Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp*)AllocateElements(count, 160ul);
    }

    internal static unsafe NodePair** MoveNnRange(NodePair** first, NodePair** last, NodePair** destination)
    {
        return MoveNodePairPointers(first, last, destination);
    }

    internal static unsafe void FreeNw(NativeRecord24DGuard* guard)
    {
        // Destroys the record only when the guard holds a non-null pointer.
        NativeRecord24D* record = *(NativeRecord24D**)guard;
        if (record != null)
        {
            DestroyNativeRecord24D(record);
        }
    }

    #endregion
}
