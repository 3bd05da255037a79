/*
 * Connects native add-in structures to managed services. Native callers pass pointers to records
 * whose first 8 bytes hold one of three things: an interface pointer, a GCHandle value, or vector
 * storage. The helpers here release those records, allocate arrays for them, or reinterpret them,
 * and they get, set or free the managed objects behind the GCHandle slots. Other methods forward
 * to shared managed singletons: the search cancellation manager, the help manager, the automation
 * manager and the CIP service. A GCHandle slot must be allocated before it is set or read, and it
 * is zeroed when freed. Every array allocator follows the same overflow-checked, size-split
 * scheme.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Autodesk.DataManagement.Addin.Framework;
using Autodesk.DataManagement.Addin.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Internal.Automation;
using CefSharp;
using Connectivity.Application.VaultBase;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Framework;

internal partial class Module1
{
    /// <summary>
    /// Treats the directory-info record as a native string buffer at the same address and hands it
    /// to ReleaseBuffer. This holds only while the record begins with that buffer. The file-info,
    /// slot and pair-cell release helpers below use the same cast.
    /// </summary>
    internal static unsafe void ReleaseDirectoryInfoHandle(DirectoryInfo* info)
    {
        ReleaseBuffer((ATL.NativeStringBuffer*)info);
    }

    internal static unsafe void ReleaseFileInfoHandle(FileInfo* info)
    {
        ReleaseBuffer((ATL.NativeStringBuffer*)info);
    }

    internal static unsafe void ReleaseGyHandle(CellSlot* slot)
    {
        ReleaseBuffer((ATL.NativeStringBuffer*)slot);
    }

    /// <summary>
    /// Returns true only when the folder is not excluded and is accepted. The exclusion test runs
    /// first, so IsFolderAccepted is never called for an excluded folder. The int temporary is
    /// returned to native callers as a one-byte bool through the U1 marshalling.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsFolderEligible(VaultFileSystem.CServerFolder* folderProxy)
    {
        int num;
        if (!IsFolderExcluded(folderProxy))
        {
            num = (IsFolderAccepted(folderProxy) ? 1 : 0);
        }
        else
        {
            num = 0;
        }

        return num != 0;
    }

    internal static unsafe void ReleasePcHandle(PairCell* cell)
    {
        ReleaseBuffer((ATL.NativeStringBuffer*)cell);
    }

    /// <summary>
    /// Passes the workspace to ReleaseFolderMapping at the same address, which relies on the
    /// workspace starting with a folder-mapping layout. ReleaseProjectRootMapping below does the
    /// same for a project root.
    /// </summary>
    internal static unsafe void ReleaseWorkspaceMapping(VaultFileSystem.VaultProjectWorkspace* workspace)
    {
        ReleaseFolderMapping((VaultFileSystem.VaultProjectFolderMapping*)(VaultFileSystem.VaultProjectWorkspace*)workspace);
    }

    internal static unsafe void ReleaseProjectRootMapping(VaultFileSystem.VaultProjectRoot* root)
    {
        ReleaseFolderMapping((VaultFileSystem.VaultProjectFolderMapping*)(VaultFileSystem.VaultProjectRoot*)root);
    }

    /// <summary>
    /// The same address is passed as both the storage and the allocator, so the vector object
    /// supplies its own allocator.
    /// </summary>
    internal static unsafe void InitializeVectorBase(NativeLayouts.VectorBase* vector)
    {
        InitializeVectorStorage((NativeLayouts.VectorStorage*)vector, (NativeLayouts.RecordAllocator*)vector);
    }

    /// <summary>
    /// The store and tidy helpers from here down pass their pointers through unchanged. Their
    /// preconditions and results are those of the routine they call.
    /// </summary>
    internal static unsafe void AssignProjectFolderMapping(NativeLayouts.NativeRecord24T* vector, VaultFileSystem.VaultProjectFolderMapping* mapping)
    {
        StoreProjectFolderMapping(vector, mapping);
    }

    internal static unsafe void ClearPkVector(NativeLayouts.NativeRecord24T* vector)
    {
        TidyFolderMappingVector(vector);
    }

    internal static unsafe void ClearHqVector(NativeLayouts.NativeRecord24O* vector)
    {
        TidyFileVector(vector);
    }

    internal static unsafe void ClearPnVector(NativeLayouts.NativeRecord24U* vector)
    {
        TidyPairVector(vector);
    }

    /// <summary>
    /// Stores the string buffer into the mapping vector via StoreMapping. ReleaseHpVector later
    /// tidies the same vector.
    /// </summary>
    internal static unsafe void AssignHpMapping(NativeLayouts.MappingVector* vector, ATL.NativeStringBuffer* buffer)
    {
        StoreMapping(vector, buffer);
    }

    internal static unsafe void ReleaseHpVector(NativeLayouts.MappingVector* vector)
    {
        TidyMappingVector(vector);
    }

    internal static unsafe void AssignPpFolder(NativeLayouts.NativeRecord24G* vector, Connectivity.Web.Services.Unmanaged.Proxy.Folder* folder)
    {
        StoreFolder(vector, folder);
    }

    internal static unsafe void ClearPpVector(NativeLayouts.NativeRecord24G* vector)
    {
        TidyFolderVector(vector);
    }

    /// <summary>
    /// Reads the interface pointer held in the handle's first 8 bytes. A zero slot raises a COM
    /// error through _com_issue_error instead of returning null. Callers therefore receive either a
    /// non-null pointer or an error.
    /// </summary>
    internal static unsafe Inventor.Application* GetInventorApplication(StreamHandle* handle)
    {
        ulong num = (ulong)*(long*)handle;
        if (num == 0L)
        {
            _com_issue_error(-2147467261);
        }

        return (Inventor.Application*)num;
    }

    /// <summary>
    /// Builds an iterator by writing the element pointer into its first 8 bytes and returns the
    /// same iterator. The vector argument is not used, so no container check takes place.
    /// </summary>
    internal static unsafe NativeLayouts.FileIterator* InitCServerFileVector(NativeLayouts.FileIterator* iterator, VaultFileSystem.CServerFile* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*)(NativeLayouts.FileIterator*)iterator = (long)_Parg;
        return (NativeLayouts.FileIterator*)iterator;
    }

    internal static unsafe NativeLayouts.FolderMappingIterator* InitFolderMappingVector(NativeLayouts.FolderMappingIterator* iterator, VaultFileSystem.VaultProjectFolderMapping* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*)(NativeLayouts.FolderMappingIterator*)iterator = (long)_Parg;
        return (NativeLayouts.FolderMappingIterator*)iterator;
    }

    /// <summary>
    /// The range holds only pointers, which need no per-element destruction, so the body is empty
    /// and every argument is ignored.
    /// </summary>
    internal static unsafe void DestroyLibraryRange(VaultFileSystem.VaultProjectLibrary** _First, VaultFileSystem.VaultProjectLibrary** _Last, NativeLayouts.LibraryAllocator* _Al)
    {
    }

    internal static unsafe NativeLayouts.RecordBlock* AllocateRecordArray(NativeLayouts.RecordAllocator* allocator, ulong _Count)
    {
        if (_Count > 384307168202282325L)
        {
            ThrowLengthError();
        }

        void* p;
        ulong num = _Count * 48;
        if (num >= 4096)
        {
            p = AllocateAligned(num);
        }
        else
        {
            p = num != 0 ? @new(num) : null;
        }

        return (NativeLayouts.RecordBlock*)p;
    }

    /// <summary>
    /// Reinterprets the vector as its storage layout at the same address and tidies it.
    /// </summary>
    internal static unsafe void ClearQfVector(NativeLayouts.RecordVector* vector)
    {
        TidyRecordVector((NativeLayouts.RecordVectorStorage*)vector);
    }

    internal static unsafe VaultFileSystem.VaultProjectFolderMapping* AllocateFolderMappingArray(NativeLayouts.FolderMappingAllocator* allocator, ulong _Count)
    {
        if (_Count > 576460752303423487L)
        {
            ThrowLengthError();
        }

        void* p;
        ulong num = _Count * 32;
        if (num >= 4096)
        {
            p = AllocateAligned(num);
        }
        else
        {
            p = num != 0 ? @new(num) : null;
        }

        return (VaultFileSystem.VaultProjectFolderMapping*)p;
    }

    /// <summary>
    /// Empty body; neither the vector nor the pair of file pointers is touched.
    /// </summary>
    internal static unsafe void NoOpCServerFilePair(NativeLayouts.NativeRecord24O* vector, VaultFileSystem.CServerFile* first, VaultFileSystem.CServerFile* last)
    {
    }

    internal static unsafe VaultFileSystem.CServerFile* AllocateCServerFileArray(NativeLayouts.FileAllocator* allocator, ulong _Count)
    {
        if (_Count > 38430716820228232L)
        {
            ThrowLengthError();
        }

        void* p;
        ulong num = _Count * 480;
        if (num >= 4096)
        {
            p = AllocateAligned(num);
        }
        else
        {
            p = num != 0 ? @new(num) : null;
        }

        return (VaultFileSystem.CServerFile*)p;
    }

    internal static unsafe VaultFileSystem.VaultProjectLibrary** AllocateLibraryPointerArray(NativeLayouts.LibraryAllocator* allocator, ulong _Count)
    {
        if (_Count > 2305843009213693951L)
        {
            ThrowLengthError();
        }

        void* p;
        ulong num = _Count * 8;
        if (num >= 4096)
        {
            p = AllocateAligned(num);
        }
        else
        {
            p = num != 0 ? @new(num) : null;
        }

        return (VaultFileSystem.VaultProjectLibrary**)p;
    }

    internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.Folder* AllocateProxyFolderArray(NativeLayouts.ProxyFolderAllocator* allocator, ulong _Count)
    {
        if (_Count > 88686269585142075L)
        {
            ThrowLengthError();
        }

        void* p;
        ulong num = _Count * 208;
        if (num >= 4096)
        {
            p = AllocateAligned(num);
        }
        else
        {
            p = num != 0 ? @new(num) : null;
        }

        return (Connectivity.Web.Services.Unmanaged.Proxy.Folder*)p;
    }

    /// <summary>
    /// Returns the bstr's data pointer. If the slot is empty, it first creates a 24-byte data block
    /// with no text, so later callers always find a block.
    /// </summary>
    internal static unsafe char** GetBstrCharPointer(_bstr_t* bstr)
    {
        // A non-zero slot skips creation and is returned as it stands.
        if (*(long*)(_bstr_t*)bstr == 0L)
        {
            _bstr_t.Data_t* data_0;
            _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(24L);
            // The flag records that construction finished. If ConstructBstrData throws, the
            // finally block deletes the raw 24 bytes and the exception continues upward.
            bool flag = false;
            try
            {
                if (data != null)
                {
                    data_0 = ConstructBstrData((_bstr_t.Data_t*)data, null, false);
                    flag = true;
                }
                else
                {
                    // When @new returns null, no construction is attempted. The null result is
                    // written to the slot and then triggers the COM error below.
                    data_0 = null;
                    flag = true;
                }
            }
            finally
            {
                if (!flag)
                {
                    delete(data, 24L);
                }
            }

            *(long*)(_bstr_t*)bstr = (long)data_0;
            // The slot is written before this test, so after a failure it is zero again and the
            // next call retries the creation.
            if (data_0 == null)
            {
                _com_issue_error(-2147024882);
            }
        }

        // Returns the slot's content reinterpreted as char**, not the address of the slot.
        return (char**)*(long*)(_bstr_t*)bstr;
    }

    /// <summary>
    /// Returns the helper pointer unchanged; NoOpCipHelper below does nothing with it.
    /// </summary>
    internal static unsafe Vault.Instrumentation.CipHelper* PassThroughCipHelper(Vault.Instrumentation.CipHelper* helper)
    {
        return (Vault.Instrumentation.CipHelper*)helper;
    }

    internal static unsafe void NoOpCipHelper(Vault.Instrumentation.CipHelper* helper)
    {
    }

    /// <summary>
    /// Ignores the helper pointer and uninitializes the process-wide CIPService instance, which
    /// affects every caller rather than just this helper.
    /// </summary>
    internal static unsafe void UninitializeCipService(Vault.Instrumentation.CipHelper* helper)
    {
        CIPService.GetInstance().UnInitialize();
    }

    /// <summary>
    /// Copies the null-terminated UTF-16 command name into a managed string and records it with a
    /// default CommandContext. The helper argument is not used.
    /// </summary>
    internal static unsafe void RecordCipCommand(Vault.Instrumentation.CipHelper* helper, char* commandName)
    {
        CIPService.GetInstance().RecordCommandExecuted(new String(commandName), default(CommandContext));
    }

    /// <summary>
    /// Reads the implement pointer stored in the util's first 8 bytes. When it is present, the
    /// implement is treated as a MessageRecord: its GCHandle is freed and its 8-byte block is
    /// deleted. The slot is zeroed in every case, so a second call finds null and does nothing.
    /// </summary>
    internal static unsafe void ReleaseDwfImplement(DWFPublishUtil* util)
    {
        DWFPublishUtil.DWFImplement* p = (DWFPublishUtil.DWFImplement*)*(long*)(DWFPublishUtil*)util;
        if (p != null)
        {
            FreeDwfPublisherHandle((MessageRecord*)p);
            delete(p, 8L);
        }

        *(long*)(DWFPublishUtil*)util = 0L;
    }

    /// <summary>
    /// Reports false for any util, whatever it holds.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsDwfPublishingDisabled(DWFPublishUtil* util)
    {
        return false;
    }

    /// <summary>
    /// Passes the raw 8-byte slot value to HasPublisherImplement rather than the util pointer
    /// itself.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasDwfPublisher(DWFPublishUtil* util)
    {
        return HasPublisherImplement(*(long*)(DWFPublishUtil*)util);
    }

    /// <summary>
    /// Rebuilds the GCHandle from the integer in the record's first 8 bytes and casts its Target to
    /// DWFPublisher. A null target returns null. A target of another type throws
    /// InvalidCastException. AllocDwfPublisherHandle must have run first.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe DWFGenerator.DWFPublisher GetDwfPublisher(MessageRecord* record)
    {
        return (DWFGenerator.DWFPublisher)((GCHandle)new IntPtr(*(long*)(MessageRecord*)record)).Target;
    }

    /// <summary>
    /// Replaces the Target of the existing handle without allocating a new one, so the slot value
    /// stays the same. Returns the record for chaining.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe MessageRecord* SetDwfPublisher(MessageRecord* record, DWFGenerator.DWFPublisher value)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)(MessageRecord*)record);
        handle.Target = value;
        return (MessageRecord*)record;
    }

    /// <summary>
    /// Frees the handle and then zeroes the slot, so the publisher is no longer kept reachable
    /// through this record. The slot needs a fresh allocation before any later get or set.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeDwfPublisherHandle(MessageRecord* record)
    {
        ((GCHandle)new IntPtr(*(long*)(MessageRecord*)record)).Free();
        *(long*)(MessageRecord*)record = 0L;
    }

    /// <summary>
    /// Allocates a handle with a null target and stores its integer value in the record's first 8
    /// bytes, overwriting whatever was there. The publisher is attached afterwards with
    /// SetDwfPublisher.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe MessageRecord* AllocDwfPublisherHandle(MessageRecord* record)
    {
        *(long*)(MessageRecord*)record = (long)((IntPtr)GCHandle.Alloc(null));
        return (MessageRecord*)record;
    }

    /// <summary>
    /// Ignores the receiver and returns the class-level message map.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetMessageMap(CBrowserEventsReceiver* receiver)
    {
        return GetThisMessageMap();
    }

    /// <summary>
    /// Returns the wrapper pointer unchanged; NoOpDuplicates below does nothing with it.
    /// </summary>
    internal static unsafe FindDuplicatesUnmanagedWrapper* PassThroughDuplicates(FindDuplicatesUnmanagedWrapper* wrapper)
    {
        return (FindDuplicatesUnmanagedWrapper*)wrapper;
    }

    internal static unsafe void NoOpDuplicates(FindDuplicatesUnmanagedWrapper* wrapper)
    {
    }

    /// <summary>
    /// Calls Cef.Initialize at most once per process by checking Cef.IsInitialized first. The
    /// settings take the locale from the current UI culture name, such as "zh-CN", and switch
    /// logging off.
    /// </summary>
    internal static void InitializeCefIfNeeded()
    {
        if (!Cef.IsInitialized)
        {
            //只有Cef未初始化，才会初始化以免报错
            CefSharp.WinForms.CefSettings cefSettings = new CefSharp.WinForms.CefSettings()
            {
                Locale = System.Globalization.CultureInfo.CurrentUICulture.Name,
                LogSeverity = LogSeverity.Disable
            };
            Cef.Initialize(cefSettings);
        }

    }

    /// <summary>
    /// Converts the native id to a managed string and removes the matching cancellation source from
    /// the shared manager. CleanCancellationSources clears the manager's whole dictionary instead.
    /// </summary>
    internal static unsafe void RemoveCancellationSourceById(NativeLayouts.NativeString* guid)
    {
        SearchCancellationSourceManager Instance = SearchCancellationSourceManager.Instance;
        Instance.RemoveCancellationSource(ToManagedString(guid));
    }

    internal static void CleanCancellationSources()
    {
        var Instance = SearchCancellationSourceManager.Instance;
        Instance.CleanCancellationSourceDict();
    }

    /// <summary>
    /// Looks up the source for the id; an unknown id returns null and nothing is cancelled. Cancel
    /// signals every token taken from that source, so any search observing one of those tokens sees
    /// the request.
    /// </summary>
    internal static unsafe void CancelSearchById(NativeLayouts.NativeString* guid)
    {
        SearchCancellationSourceManager Instance = SearchCancellationSourceManager.Instance;
        CancellationTokenSource cancellationSource = Instance.FindOneCancellationSource(ToManagedString(guid));
        if (cancellationSource != null)
        {
            cancellationSource.Cancel();
        }
    }

    /// <summary>
    /// Deserializes the JSON with JavaScriptSerializer into a DetailSearchModel. Returns true when
    /// either the exactly-same or the mirror special filter is set. Example: ExactlySameFilter
    /// false with MirrorFilter true gives true, and both false gives false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsExactOrMirrorFilter(NativeLayouts.NativeString* json)
    {
        bool result = false;

        var jss = new System.Web.Script.Serialization.JavaScriptSerializer();
        var DetailModel = jss.Deserialize<DetailSearchModel>(ToManagedString(json));
        var filters = DetailModel.Filters;
        SpecialFilters SpecialFilters = filters.SpecialFilters;
        if (SpecialFilters.ExactlySameFilter || SpecialFilters.MirrorFilter)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Passes string.Empty as the search text. RedirectHelpForIds below passes null when its search
    /// buffer is empty.
    /// </summary>
    internal static void HelpActionCallback(string helpContextId)
    {
        Connectivity.Common.HelpManager.Instance.RedirectHelp(helpContextId, string.Empty);
    }

    internal static unsafe void RedirectHelpForContext(NativeLayouts.NativeString* contextId)
    {
        HelpActionCallback(ToManagedString(contextId));
    }

    /// <summary>
    /// Forwards the file id to OpenFileByIdCore.
    /// </summary>
    internal static void OpenFileById(long fileId)
    {
        OpenFileByIdCore(fileId);
    }

    internal static unsafe void ReleaseQtHandle(NativeLayouts.NativeRecord24Q* record)
    {
        ReleaseQtStorage(record);
    }

    /// <summary>
    /// GetWebView2Instance and GetWebView2Target have identical bodies. Each rebuilds the GCHandle
    /// from the record's first 8 bytes and casts its Target.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Microsoft.Web.WebView2.WinForms.WebView2 GetWebView2Instance(ReaderRecord* record)
    {
        return (Microsoft.Web.WebView2.WinForms.WebView2)((GCHandle)new IntPtr(*(long*)(ReaderRecord*)record)).Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Microsoft.Web.WebView2.WinForms.WebView2 GetWebView2Target(ReaderRecord* record)
    {
        return (Microsoft.Web.WebView2.WinForms.WebView2)((GCHandle)new IntPtr(*(long*)(ReaderRecord*)record)).Target;
    }

    /// <summary>
    /// Changes the Target of the handle already in the slot and keeps the slot value.
    /// FreeWebView2Handle below frees the handle and zeroes the slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ReaderRecord* SetWebView2Handle(ReaderRecord* record, Microsoft.Web.WebView2.WinForms.WebView2 value)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)(ReaderRecord*)record);
        handle.Target = value;
        return (ReaderRecord*)record;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeWebView2Handle(ReaderRecord* record)
    {
        ((GCHandle)new IntPtr(*(long*)(ReaderRecord*)record)).Free();
        *(long*)(ReaderRecord*)record = 0L;
    }

    /// <summary>
    /// These four methods give the event receiver the same get, set and free protocol as the
    /// publisher handle above, using the QueryRecord's first 8 bytes.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe EventReceiver GetEventReceiver(QueryRecord* record)
    {
        return (EventReceiver)((GCHandle)new IntPtr(*(long*)(QueryRecord*)record)).Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe QueryRecord* SetEventReceiver(QueryRecord* record, EventReceiver value)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)(QueryRecord*)record);
        handle.Target = value;
        return (QueryRecord*)record;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeEventReceiverHandle(QueryRecord* record)
    {
        ((GCHandle)new IntPtr(*(long*)(QueryRecord*)record)).Free();
        *(long*)(QueryRecord*)record = 0L;
    }

    /// <summary>
    /// GetHostObject and GetHostObjectTarget read the same handle identically. SetHostObject and
    /// FreeHostObjectHandle follow the same slot protocol on the QueueEntry.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe HostObject GetHostObject(QueueEntry* entry)
    {
        return (HostObject)((GCHandle)new IntPtr(*(long*)(QueueEntry*)entry)).Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe HostObject GetHostObjectTarget(QueueEntry* entry)
    {
        return (HostObject)((GCHandle)new IntPtr(*(long*)(QueueEntry*)entry)).Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe QueueEntry* SetHostObject(QueueEntry* entry, HostObject value)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(long*)(QueueEntry*)entry);
        handle.Target = value;
        return (QueueEntry*)entry;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHostObjectHandle(QueueEntry* entry)
    {
        ((GCHandle)new IntPtr(*(long*)(QueueEntry*)entry)).Free();
        *(long*)(QueueEntry*)entry = 0L;
    }

    internal static unsafe void ReleaseQzVector(NativeLayouts.NativeRecord24F* record)
    {
        ReleaseQzStorage(record);
    }

    internal static unsafe void ReleaseKlVector(NativeLayouts.NativeRecord24X* record)
    {
        ReleaseKlStorage(record);
    }

    /// <summary>
    /// Stores the pointer to a physical-file pointer into the record via StorePhysicalFileMapping.
    /// </summary>
    internal static unsafe void SetPhysicalFileMapping(NativeLayouts.NativeRecord24S* record, VaultFileSystem.PhysicalFile** file)
    {
        StorePhysicalFileMapping(record, file);
    }

    /// <summary>
    /// Stores the long pointer into the holder; ReleasePoVector tidies the same holder afterwards.
    /// </summary>
    internal static unsafe void SetPoLongPointer(NativeLayouts.LongVectorHolder* holder, long* value)
    {
        StoreLongPointer(holder, value);
    }

    internal static unsafe void ReleasePoVector(NativeLayouts.LongVectorHolder* holder)
    {
        TidyLongVector(holder);
    }

    /// <summary>
    /// Same null check as GetInventorApplication, applied to the record's first 8 bytes.
    /// </summary>
    internal static unsafe Inventor.Material* GetMaterialHandle(SessionRecord* record)
    {
        ulong num = (ulong)*(long*)record;
        if (num == 0L)
        {
            _com_issue_error(-2147467261);
        }

        return (Inventor.Material*)num;
    }

    /// <summary>
    /// Same as the file iterator initializer: writes the element pointer and ignores the vector.
    /// InitFileVersionVector below does the same for file versions.
    /// </summary>
    internal static unsafe NativeLayouts.FolderIterator* InitCServerFolderVector(NativeLayouts.FolderIterator* iterator, VaultFileSystem.CServerFolder* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*)(NativeLayouts.FolderIterator*)iterator = (long)_Parg;
        return (NativeLayouts.FolderIterator*)iterator;
    }

    internal static unsafe NativeLayouts.FileVersionIterator* InitFileVersionVector(NativeLayouts.FileVersionIterator* iterator, VaultFileSystem.CServerFileVersion* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*)(NativeLayouts.FileVersionIterator*)iterator = (long)_Parg;
        return (NativeLayouts.FileVersionIterator*)iterator;
    }

    /// <summary>
    /// Zeroes the handle slot before the query so that it starts empty. Negative results are
    /// failures and raise a COM error, except -2147467262, which is tolerated and leaves the slot
    /// as the query left it. Non-negative results pass through.
    /// </summary>
    internal static unsafe CookieHandle* InitPictureDisp(CookieHandle* handle, IPictureDisp* p)
    {
        *(long*)(CookieHandle*)handle = 0L;
        int num = QueryPictureInterface((CookieHandle*)handle, p);
        if (num < 0 && num != -2147467262)
        {
            _com_issue_error(num);
        }

        return (CookieHandle*)handle;
    }

    /// <summary>
    /// Long values need no destruction, so the range is left untouched.
    /// </summary>
    internal static unsafe void NoOpLongRange(long* _First, long* _Last, NativeLayouts.LongAllocator* _Al)
    {
    }

    /// <summary>
    /// Same scheme with 8-byte pointer elements and the same limit of 2^61−1; 512 pointers is the
    /// first count that reaches AllocateAligned.
    /// </summary>
    internal static unsafe NativeLayouts.NativeString** AllocateBoPointerArray(NativeLayouts.StringPointerAllocator* allocator, ulong _Count)
    {
        if (_Count > 2305843009213693951L)
        {
            ThrowLengthError();
        }

        void* p;
        ulong num = _Count * 8;
        if (num >= 4096)
        {
            p = AllocateAligned(num);
        }
        else
        {
            p = num != 0 ? @new(num) : null;
        }

        return (NativeLayouts.NativeString**)p;
    }

    /// <summary>
    /// Forwards through CopyBoRangeChecked to CopyPointerRange and returns that routine's result
    /// unchanged.
    /// </summary>
    internal static unsafe NativeLayouts.NativeString** CopyBoRange(NativeLayouts.NativeString** _First, NativeLayouts.NativeString** _Last, NativeLayouts.NativeString** _Dest)
    {
        return CopyBoRangeChecked((NativeLayouts.NativeString**)_First, (NativeLayouts.NativeString**)_Last, (NativeLayouts.NativeString**)_Dest);
    }

    internal static unsafe int* AllocateIntArray(NativeLayouts.IntAllocator* allocator, ulong _Count)
    {
        if (_Count > 4611686018427387903L)
        {
            ThrowLengthError();
        }

        void* p;
        ulong num = _Count * 4;
        if (num >= 4096)
        {
            p = AllocateAligned(num);
        }
        else
        {
            p = num != 0 ? @new(num) : null;
        }

        return (int*)p;
    }

    /// <summary>
    /// Same scheme with 8-byte longs; 512 values is 4096 bytes and goes to AllocateAligned.
    /// </summary>
    internal static unsafe long* AllocateLongArray(NativeLayouts.LongAllocator* allocator, ulong _Count)
    {
        if (_Count > 2305843009213693951L)
        {
            ThrowLengthError();
        }

        void* p;
        ulong num = _Count * 8;
        if (num >= 4096)
        {
            p = AllocateAligned(num);
        }
        else
        {
            p = num != 0 ? @new(num) : null;
        }

        return (long*)p;
    }

    internal static unsafe void NoOpIntRange(int* _First, int* _Last, NativeLayouts.IntAllocator* _Al)
    {
    }

    internal static unsafe NativeLayouts.NativeString** CopyBoRangeChecked(NativeLayouts.NativeString** _First, NativeLayouts.NativeString** _Last, NativeLayouts.NativeString** _Dest)
    {
        return CopyPointerRange((NativeLayouts.NativeString**)_First, (NativeLayouts.NativeString**)_Last, (NativeLayouts.NativeString**)_Dest);
    }

    internal static unsafe void NoOpRkVector(NativeLayouts.SimpleVector* vector)
    {
    }

    /// <summary>
    /// Invokes the dispatch member with the fixed id through _com_dispatch_raw_method and writes
    /// the result to _result. It returns the HRESULT instead of raising, so the caller must check
    /// it. GetMaterialString does the same with another id.
    /// </summary>
    internal static unsafe int GetApplicationString(Inventor.Application* application, char** _result)
    {
        return _com_dispatch_raw_method((IDispatch*)(Inventor.Application*)application, 50332044, 2, 8, (void*)_result, 0L);
    }

    /// <summary>
    /// Returns the same address typed as the inner layout; no offset is applied.
    /// </summary>
    internal static unsafe NativeLayouts.InnerLayout* CastFhPointer(NativeLayouts.OuterLayout* layout)
    {
        return (NativeLayouts.InnerLayout*)layout;
    }

    /// <summary>
    /// Passes one address as both halves of the pair, so both initializers work on the same object.
    /// </summary>
    internal static unsafe void InitFgFh(NativeLayouts.PairLayout* layout)
    {
        InitializeLayoutPair((NativeLayouts.FirstLayout*)(NativeLayouts.PairLayout*)layout, (NativeLayouts.InnerLayout*)(NativeLayouts.PairLayout*)layout);
    }

    internal static unsafe int GetMaterialString(Inventor.Material* material, char** _result)
    {
        return _com_dispatch_raw_method((IDispatch*)(Inventor.Material*)material, 50362381, 2, 8, (void*)_result, 0L);
    }

    /// <summary>
    /// Same null check as GetInventorApplication: a zero slot raises a COM error.
    /// </summary>
    internal static unsafe Inventor.PartComponentDefinition* GetPartComponentDefinition(PartDefinitionPointer* handle)
    {
        ulong num = (ulong)*(long*)handle;
        if (num == 0L)
        {
            _com_issue_error(-2147467261);
        }

        return (Inventor.PartComponentDefinition*)num;
    }

    /// <summary>
    /// Collects, waits for pending finalizers, then collects again so that objects released by
    /// those finalizers are reclaimed in the same call. The caller blocks for the whole sequence.
    /// </summary>
    internal static void CollectGarbageFully()
    {
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsPaidForVaultInstalled()
    {
        return Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.IsPaiedForVaultInstalled;
    }

    /// <summary>
    /// The container's address serves as both the list state and its allocator.
    /// </summary>
    internal static unsafe void InitIaIk(NativeLayouts.ListContainer* container)
    {
        InitializeListState((NativeLayouts.ListState*)container, (NativeLayouts.ListAllocator*)container);
    }

    /// <summary>
    /// Copies both buffers into managed strings. An empty search buffer becomes null rather than an
    /// empty string before the call to the help manager.
    /// </summary>
    internal static unsafe void RedirectHelpForIds(ATL.NativeStringBuffer* helpId, ATL.NativeStringBuffer* searchString)
    {
        string item = new string(GetBufferChars((ATL.CharBuffer*)helpId));
        string text;
        if (IsBufferEmpty((ATL.CharBuffer*)searchString))
        {
            text = null;
        }
        else
        {
            text = new string(GetBufferChars((ATL.CharBuffer*)searchString));
        }

        Connectivity.Common.HelpManager.Instance.RedirectHelp(item, text);
    }

    /// <summary>
    /// Writes the node pointer into the iterator and returns it; the list argument is not checked.
    /// </summary>
    internal static unsafe NativeLayouts.ListIterator* InitStdIbNode(NativeLayouts.ListIterator* iterator, NativeLayouts.ListNode* _Pnode, NativeLayouts.ListState* _Plist)
    {
        *(long*)(NativeLayouts.ListIterator*)iterator = (long)_Pnode;
        return (NativeLayouts.ListIterator*)iterator;
    }

    /// <summary>
    /// Returns false when there is no active connection, and otherwise the connection's own flag.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsVaultProfessionalAvailable()
    {
        Autodesk.DataManagement.Addin.Vault.DataController dataController = Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection;
        return dataController != null && dataController.IsVaultProfessionalInstalled;
    }

    internal static unsafe void ClearJuVector(NativeLayouts.NodeVector* vector)
    {
        TidyNodeVector((NativeLayouts.NodeVectorStorage*)vector);
    }

    /// <summary>
    /// Resolves a moniker into a property set id, a property id and a native property type. It
    /// reports through the return value whether the moniker could be resolved.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TryMonikerToOleTriplet(string moniker, ref string propertySetId, ref string propertyId, BOMBuilder.enumPropertyType* dataType)
    {
        // The outputs are reset before parsing, so a failed parse leaves both ids null and the
        // type as Text.
        OleTripplet.OleTrippletData oleTripplet = null;
        propertySetId = null;
        propertyId = null;
        *(int*)dataType = (int)BOMBuilder.enumPropertyType.ePropertyType_Text;
        // Any exception from parsing is swallowed. Both a thrown exception and a null result end
        // in returning false.
        try
        {
            oleTripplet = OleTripplet.OleTrippletData.MonikerToOleTripplet(moniker);
        }
        catch (Exception)
        {

        }
        if (oleTripplet == null)
        {
            return false;
        }

        propertySetId = oleTripplet.PropertySetId;
        propertyId = oleTripplet.PropertyId;
        // Maps the content-source type to the native type: Datetime to Date, Numeric to Double,
        // Bool to Bool and Text to Text. Any other value keeps the Text default set above.
        Connectivity.ContentSourceProperties.Currency.PropertyDataTypeEnum PropertyDataType = Connectivity.ContentSourceProperties.Utils.Utilities.ToPropertyDataType(oleTripplet.DataType);
        switch (PropertyDataType)
        {
            case Connectivity.ContentSourceProperties.Currency.PropertyDataTypeEnum.Datetime:
                *(int*)dataType = (int)BOMBuilder.enumPropertyType.ePropertyType_Date;
                break;
            case Connectivity.ContentSourceProperties.Currency.PropertyDataTypeEnum.Numeric:
                *(int*)dataType = (int)BOMBuilder.enumPropertyType.ePropertyType_Double;
                break;
            case Connectivity.ContentSourceProperties.Currency.PropertyDataTypeEnum.Bool:
                *(int*)dataType = (int)BOMBuilder.enumPropertyType.ePropertyType_Bool;
                break;
            case Connectivity.ContentSourceProperties.Currency.PropertyDataTypeEnum.Text:
                *(int*)dataType = (int)BOMBuilder.enumPropertyType.ePropertyType_Text;
                break;
        }

        return true;
    }

    /// <summary>
    /// Reports only whether the text parses as a long and discards the value. With NumberStyles.Any
    /// and the invariant culture, inputs such as " 1,000 ", "(5)", "1e3" and "2.0" succeed. "2.5"
    /// fails because its fraction is not zero.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryParseLong(string strValue)
    {
        return long.TryParse(strValue, global::System.Globalization.NumberStyles.Any, (IFormatProvider)global::System.Globalization.CultureInfo.InvariantCulture, out var _);
    }

    /// <summary>
    /// ReturnZero, ReturnSix and ReturnFalse return fixed values and ignore the converter.
    /// </summary>
    internal static unsafe int ReturnZero(NativeLayouts.CodeConverter* converter)
    {
        return 0;
    }

    internal static unsafe int ReturnSix(NativeLayouts.CodeConverter* converter)
    {
        return 6;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ReturnFalse(NativeLayouts.CodeConverter* converter)
    {
        return false;
    }

    /// <summary>
    /// Forwards the range [_First1, _Last1), the state and the count unchanged to
    /// ConvertMultiByteRange.
    /// </summary>
    internal static unsafe int MbRtowc(NativeLayouts.CodeConverter* converter, _Mbstatet* _State, sbyte* _First1, sbyte* _Last1, ulong _Count)
    {
        return ConvertMultiByteRange((NativeLayouts.CodeConverter*)converter, (_Mbstatet*)_State, (sbyte*)_First1, (sbyte*)_Last1, _Count);
    }

    /// <summary>
    /// Sets *_Mid2 to _First2, so no input is reported as consumed, and returns 3 for every input.
    /// The state and last2 are ignored.
    /// </summary>
    internal static unsafe int MbToWide(NativeLayouts.CodeConverter* converter, _Mbstatet* state, sbyte* _First2, sbyte* last2, sbyte** _Mid2)
    {
        *(long*)(sbyte**)_Mid2 = (long)_First2;
        return 3;
    }

    internal static unsafe void AssignCServerFileVersion(NativeLayouts.NativeRecord24P* record, VaultFileSystem.CServerFileVersion* version)
    {
        StoreFileVersion(record, version);
    }

    internal static unsafe VaultFileSystem.CServerFileVersion* AllocateFileVersionArray(NativeLayouts.FileVersionAllocator* allocator, ulong _Count)
    {
        if (_Count > 37191016277640225L)
        {
            ThrowLengthError();
        }

        void* p;
        ulong num = _Count * 496;
        if (num >= 4096)
        {
            p = AllocateAligned(num);
        }
        else
        {
            p = num != 0 ? @new(num) : null;
        }

        return (VaultFileSystem.CServerFileVersion*)p;
    }

    /// <summary>
    /// Copy-constructs the version at _Ptr from source; the allocator argument is unused.
    /// </summary>
    internal static unsafe void CopyFileVersion(NativeLayouts.FileVersionAllocator* allocator, VaultFileSystem.CServerFileVersion* _Ptr, VaultFileSystem.CServerFileVersion* source)
    {
        CopyConstructFileVersion((VaultFileSystem.CServerFileVersion*)_Ptr, (VaultFileSystem.CServerFileVersion*)source);
    }

    /// <summary>
    /// The holder's address serves as both the converter storage and its bucket allocator.
    /// </summary>
    internal static unsafe void ClearSdVector(NativeLayouts.ConverterHolder* holder)
    {
        TidyConverter((NativeLayouts.ConverterStorage*)holder, (NativeLayouts.BucketAllocator*)holder);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsBoolPropertyWritten()
    {
        return Connectivity.Request.Document.Internal.Utils.ContentSourcePropertyUtils.WriteBoolPropertyAsNumber();
    }

    /// <summary>
    /// Returns whether the text is a valid long according to TryParseLong, not the boolean the text
    /// spells. "1" and "0" both give true, while "true" and "false" give false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ParseBoolString(NativeLayouts.NativeString* strValue)
    {
        return TryParseLong(ToManagedString(strValue));
    }

    /// <summary>
    /// Resolves the storage root for the current connection's server and vault and creates it if
    /// missing, including any missing parent folders. It then writes the path text to
    /// InventorProjectFile.data there, replacing any earlier content.
    /// </summary>
    internal static unsafe void WriteVaultPathToStorage(NativeLayouts.NativeString* strVaultPath)
    {
        string str1 = VaultPreferences.GetStorageRoot((VaultPreferences.StorageAppType)1, (VaultPreferences.StorageServerType)3,
            ConnectionManager.Instance.Connection.Server, ConnectionManager.Instance.Connection.Vault);
        if (!System.IO.Directory.Exists(str1))
        {
            System.IO.Directory.CreateDirectory(str1);
        }
        string path = str1 + "\\InventorProjectFile.data";
        string str2 = ToManagedString(strVaultPath);
        System.IO.File.WriteAllText(path, str2);
    }

    /// <summary>
    /// Copies the full path into a File service object inside a FileOperation and passes it to the
    /// active data controller's NotifyFileStatusChanged.
    /// </summary>
    internal static unsafe void NotifyFileChanged(ATL.NativeStringBuffer* fullPath)
    {
        FileOperation fileOperation = new FileOperation();
        fileOperation.File = new global::Autodesk.DataManagement.Addin.Framework.Services.File(new string(GetBufferChars((ATL.CharBuffer*)fullPath)));
        Entry.ActiveDataController.NotifyFileStatusChanged(fileOperation);
    }

    /// <summary>
    /// The automation methods from here down all act on the single AutomationManager instance, so
    /// recording and replay state is shared process-wide.
    /// </summary>
    internal static void StartAutomationRecording()
    {
        global::Autodesk.DataManagement.Client.Framework.Internal.Automation.AutomationManager.Instance().StartRecording();
    }

    /// <summary>
    /// Starts replay using the converted input text.
    /// </summary>
    internal static unsafe void StartAutomationReplay(NativeLayouts.NativeString* inputs)
    {
        global::Autodesk.DataManagement.Client.Framework.Internal.Automation.AutomationManager.Instance().StartReplaying(ToManagedString(inputs));
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsAutomationRecording()
    {
        return global::Autodesk.DataManagement.Client.Framework.Internal.Automation.AutomationManager.Instance().IsRecording;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsAutomationReplaying()
    {
        return global::Autodesk.DataManagement.Client.Framework.Internal.Automation.AutomationManager.Instance().IsReplaying;
    }

    /// <summary>
    /// Adds a version key and value, both converted from native strings.
    /// </summary>
    internal static unsafe void AddAutomationVersion(NativeLayouts.NativeString* key, NativeLayouts.NativeString* value)
    {
        global::Autodesk.DataManagement.Client.Framework.Internal.Automation.AutomationManager.Instance().AddVersion(ToManagedString(key), ToManagedString(value));
    }

    /// <summary>
    /// Each call builds a fresh RecordHelper over the shared manager for the namespace tag, then
    /// adds the key with the value boxed as object. The overloads below differ only in the value
    /// type: string, ulong, int, double or bool.
    /// </summary>
    internal static unsafe void AddAutomationInput(NativeLayouts.NativeString* namespaceTag, NativeLayouts.NativeString* key, NativeLayouts.NativeString* value)
    {
        new RecordHelper(AutomationManager.Instance(), ToManagedString(namespaceTag)).AddInput(ToManagedString(key), (object)ToManagedString(value));
    }

    internal static unsafe void AddAutomationUlongInput(NativeLayouts.NativeString* namespaceTag, NativeLayouts.NativeString* key, ulong value)
    {
        new RecordHelper(AutomationManager.Instance(), ToManagedString(namespaceTag)).AddInput(ToManagedString(key), (object)value);
    }

    internal static unsafe void AddAutomationIntInput(NativeLayouts.NativeString* namespaceTag, NativeLayouts.NativeString* key, int value)
    {
        new RecordHelper(AutomationManager.Instance(), ToManagedString(namespaceTag)).AddInput(ToManagedString(key), (object)value);
    }

    internal static unsafe void AddAutomationDoubleInput(NativeLayouts.NativeString* namespaceTag, NativeLayouts.NativeString* key, double value)
    {
        new RecordHelper(AutomationManager.Instance(), ToManagedString(namespaceTag)).AddInput(ToManagedString(key), (object)value);
    }

    internal static unsafe void AddAutomationBoolInput(NativeLayouts.NativeString* namespaceTag, NativeLayouts.NativeString* key, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        new RecordHelper(AutomationManager.Instance(), ToManagedString(namespaceTag)).AddInput(ToManagedString(key), (object)value);
    }

    /// <summary>
    /// Adds recorded outputs in the same way as inputs, with string, int, ulong and bool overloads.
    /// </summary>
    internal static unsafe void AddAutomationOutput(NativeLayouts.NativeString* namespaceTag, NativeLayouts.NativeString* key, NativeLayouts.NativeString* value)
    {
        new RecordHelper(AutomationManager.Instance(), ToManagedString(namespaceTag)).AddOutput(ToManagedString(key), (object)ToManagedString(value));
    }

    internal static unsafe void AddAutomationIntOutput(NativeLayouts.NativeString* namespaceTag, NativeLayouts.NativeString* key, int value)
    {
        new RecordHelper(AutomationManager.Instance(), ToManagedString(namespaceTag)).AddOutput(ToManagedString(key), (object)value);
    }

    internal static unsafe void AddAutomationUlongOutput(NativeLayouts.NativeString* namespaceTag, NativeLayouts.NativeString* key, ulong value)
    {
        new RecordHelper(AutomationManager.Instance(), ToManagedString(namespaceTag)).AddOutput(ToManagedString(key), (object)value);
    }

    internal static unsafe void AddAutomationBoolOutput(NativeLayouts.NativeString* namespaceTag, NativeLayouts.NativeString* key, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        new RecordHelper(AutomationManager.Instance(), ToManagedString(namespaceTag)).AddOutput(ToManagedString(key), (object)value);
    }

    /// <summary>
    /// Reads back a value under the namespace tag and key as an int. The bool and double variants
    /// below do the same for their types.
    /// </summary>
    internal static unsafe int RetrieveAutomationInt(NativeLayouts.NativeString* namespaceTag, NativeLayouts.NativeString* key)
    {
        return new RecordHelper(AutomationManager.Instance(), ToManagedString(namespaceTag)).RetrieveInt(ToManagedString(key));
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool RetrieveAutomationBool(NativeLayouts.NativeString* namespaceTag, NativeLayouts.NativeString* key)
    {
        return new RecordHelper(AutomationManager.Instance(), ToManagedString(namespaceTag)).RetrieveBool(ToManagedString(key));
    }

    internal static unsafe double RetrieveAutomationDouble(NativeLayouts.NativeString* namespaceTag, NativeLayouts.NativeString* key)
    {
        return new RecordHelper(AutomationManager.Instance(), ToManagedString(namespaceTag)).RetrieveDouble(ToManagedString(key));
    }

    /// <summary>
    /// Sets the variant to empty before GetNativeVariantForObject fills it from the managed object.
    /// A null object leaves an empty variant.
    /// </summary>
    internal static unsafe void MangObjectToUnMangVariant(object managedObj, _variant_t* unmangVariant)
    {
        VariantInit((tagVARIANT*)(_variant_t*)unmangVariant);
        tagVARIANT* pUnMangVariant = (tagVARIANT*)(_variant_t*)unmangVariant;
        Marshal.GetNativeVariantForObject(managedObj, (System.IntPtr)(void*)pUnMangVariant);
    }

    /// <summary>
    /// The owner's address serves as both the list head and the node allocator passed to
    /// TidyListValue.
    /// </summary>
    internal static unsafe void ClearRsVector(NativeLayouts.ListOwner* owner)
    {
        TidyListValue((NativeLayouts.ListHead*)owner, (NativeLayouts.NodeAllocator*)owner);
    }
}
