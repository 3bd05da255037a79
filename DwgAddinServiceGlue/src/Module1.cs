/*
 * Bridges a native Vault add-in layer and managed code. It declares native entry points for proxy
 * objects, strings, containers and iterators, and supplies the small managed bodies those
 * containers and the module lifecycle call into. Container helpers work on raw layouts: an
 * iterator's first 8 bytes are read as its element address and advanced by fixed element sizes.
 * Allocator helpers turn an element count into a byte size, reject counts that would overflow, and
 * choose AllocateAligned, AllocateMemory or null by size. Another group forwards to the managed
 * Vault connection to test features, fetch files and associations, and set the working folder.
 * Loading runs LoadModuleSafely, which records a stage message in a GCHandle mailbox, raises
 * ModuleCount and rolls back through ReleaseOnFailure on failure; OnProcessExit later lowers the
 * count once and tears the module down at zero.
 */
using System;
using System.Diagnostics;
using System.Security;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using VaacUtil;
using Vault;
using Connectivity.Application.VaultBase;
using Autodesk.Connectivity.WebServices;

internal partial class Module1 {
    /// <summary>
    /// End pointer of the app-domain exit list. _initatexit_app_domain stores it in encoded form,
    /// set equal to the begin pointer so the list starts empty. It must pass through DecodePointer
    /// before any dereference.
    /// </summary>
    [ FixedAddressValueType ] internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw GCHandle value read by GetManagedValue, where null means no handle is stored.
    /// SetManagedValue sets it to null before it stores a new value.
    /// </summary>
    [ FixedAddressValueType ] internal static unsafe void* ManagedHandle;
    /// <summary>
    /// Nesting depth for EnterManagedScope and ExitManagedScope. It is reset to 0 only when a new
    /// lock object is created, and the lock object is released when it falls back to 0. Example:
    /// two enters and two exits give 1, 2, 1, 0, and the release happens on the last exit.
    /// </summary>
    [ FixedAddressValueType ] internal static int InitDepth;
    /// <summary>
    /// Capacity of the app-domain exit list in slots. It is 32 once the 256-byte block is
    /// allocated, because each slot holds one 8-byte function pointer.
    /// </summary>
    [ FixedAddressValueType ] internal static ulong __exit_list_size_app_domain;
    /// <summary>
    /// Begin pointer of the app-domain exit list, stored encoded by EncodePointer. While the list
    /// is empty, begin and end hold the same value.
    /// </summary>
    [ FixedAddressValueType ] internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// Guard flag that is 0 until OnProcessExit swaps in 1 with Interlocked.Exchange. Only the
    /// caller that sees the old value 0 goes on, and ResetExitHandlerRan puts it back to 0.
    /// </summary>
    [ FixedAddressValueType ] internal static int ExitHandlerRan;
    /// <summary>
    /// Progress marker that ResetInitProgress returns to NotStarted. ExitProgress, UnloadProgress
    /// and LoadProgress below each have their own reset method of the same form.
    /// </summary>
    [ FixedAddressValueType ] internal static b.Progress InitProgress;
    [ FixedAddressValueType ] internal static b.Progress ExitProgress;
    /// <summary>
    /// While this is 0, OnProcessExit returns at once without touching ExitHandlerRan or
    /// ModuleCount. ResetExitRegistered writes it back to 0.
    /// </summary>
    [ FixedAddressValueType ] internal static int ExitRegistered;
    /// <summary>
    /// Cleared by ResetUnloading so a later load starts outside the unloading state.
    /// </summary>
    [ FixedAddressValueType ] internal static bool IsUnloading;
    [ FixedAddressValueType ] internal static b.Progress UnloadProgress;
    [ FixedAddressValueType ] internal static b.Progress LoadProgress;

    /// <summary>
    /// Together with EncodePointer below, these bind to the Windows kernel functions that turn a
    /// pointer into a process-specific encoded value and back. The exit-list pointers are kept only
    /// in encoded form, so each read has to go through DecodePointer.
    /// </summary>
    [ DllImport("KERNEL32.dll", EntryPoint = "DecodePointer") ]
    [ SecurityCritical, SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success) ]
    public static extern unsafe void* DecodePointer(void* _Ptr);
    /// <summary>
    /// Called by _initatexit_m and _initatexit_app_domain on the block from Marshal.AllocHGlobal.
    /// The encoded result is stored as both begin and end of the list.
    /// </summary>
    [ DllImport("KERNEL32.dll", EntryPoint = "EncodePointer") ]
    [ SecurityCritical, SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success) ]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    /// <summary>
    /// The declarations that follow bind native functions with the cdecl convention and
    /// SetLastError enabled. Every object argument is a raw pointer to a native structure whose
    /// layout the runtime does not see, so only the address crosses the boundary and nothing is
    /// marshalled field by field.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.Product* MergeProducts(Connectivity.Web.Services.Unmanaged.Proxy.Product* p0, Connectivity.Web.Services.Unmanaged.Proxy.Product* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void FreeProduct(Connectivity.Web.Services.Unmanaged.Proxy.Product* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern int __CxxQueryExceptionSize();
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    /// <summary>
    /// Has the shape of the C memmove: a target address, a source address and a byte count as a
    /// 64-bit value, with an address returned.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void ReleaseString(sbyte* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe AcEdCip* CreateEdCip();
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern void _invalid_parameter_noinfo_noreturn();
    /// <summary>
    /// Plain allocation used by every allocator helper in this file for byte sizes from 1 to 4095,
    /// and by CreateResolveRequest for its 104-byte implementation block. CreateResolveRequest
    /// checks the result for null before it constructs anything in it.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void* AllocateMemory(ulong p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.Product* CloneProduct(Connectivity.Web.Services.Unmanaged.Proxy.Product* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.NameList* ServicesGetName(Connectivity.Web.Services.Unmanaged.Services* p0, std.NameList* p1, std.WideString* p2);
    /// <summary>
    /// GetServices below takes the context returned here; DeleteFileFromFolder calls the two in
    /// that order to reach the service object.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.KnowledgeVaultContext* GetKnowledgeVaultContext();
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Services* GetServices(Connectivity.Web.Services.Unmanaged.KnowledgeVaultContext* p0);
    /// <summary>
    /// Returns an int that callers here compare only against 0. SameProductName and StringsEqual
    /// treat 0 as a match and any other value as a mismatch.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe int CompareStrings(std.WideString* p0, std.WideString* p1, VaacUtil.StringOrder.Enum p2, VaacUtil.StringCase.Enum p3);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void ReleaseBuffer(void* p0, ulong p1);
    /// <summary>
    /// Takes the address together with its byte size. ReplaceManager passes 112, the Resolve
    /// request helpers 104, ReleaseFileAssocArray 24 and ReleaseFileAssoc 1080. Each size must
    /// equal the size the block was allocated with.
    /// </summary>
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void delete(void* p0, ulong p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe int InitCriticalSection(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe ATL.CAtlComModule* CreateComModule(ATL.CAtlComModule* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void InitComModule(ATL.CAtlComModule* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void TermComModule(ATL.CAtlComModule* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyBoostException(boost.exception* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyCloneBase(boost.exception_detail.clone_base* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyAppException(VaacUtil.Exceptions.ApplicationException* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe VaacUtil.Exceptions.ApplicationException* CopyAppException(VaacUtil.Exceptions.ApplicationException* p0, VaacUtil.Exceptions.ApplicationException* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyBx(boost.exception_detail.ErrorInfoInjector* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe ATL.ResourceHandle* CreateAtlString(ATL.ResourceHandle* p0);
    /// <summary>
    /// VariantInit, VariantCopy and VariantClear take raw tagVARIANT pointers. ClearVariant is the
    /// only method here that calls into this group, through VariantClear.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void VariantInit(tagVARIANT* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void FreeMemory(void* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void* LocalFree(void* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern void _com_issue_error(int p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyFileRevisionInfo(Connectivity.Web.Services.Unmanaged.Proxy.FileRevisionInfo* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileRevisionInfo* CopyFileRevisionInfo(Connectivity.Web.Services.Unmanaged.Proxy.FileRevisionInfo* p0, Connectivity.Web.Services.Unmanaged.Proxy.FileRevisionInfo* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyFileLifeCycleInfo(Connectivity.Web.Services.Unmanaged.Proxy.FileLifeCycleInfo* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileLifeCycleInfo* CopyFileLifeCycleInfo(Connectivity.Web.Services.Unmanaged.Proxy.FileLifeCycleInfo* p0, Connectivity.Web.Services.Unmanaged.Proxy.FileLifeCycleInfo* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyFileCategoryInfo(Connectivity.Web.Services.Unmanaged.Proxy.FileCategoryInfo* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileCategoryInfo* CopyFileCategoryInfo(Connectivity.Web.Services.Unmanaged.Proxy.FileCategoryInfo* p0, Connectivity.Web.Services.Unmanaged.Proxy.FileCategoryInfo* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileCategoryInfo* CloneFileCategoryInfo(Connectivity.Web.Services.Unmanaged.Proxy.FileCategoryInfo* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileLifeCycleInfo* CloneFileLifeCycleInfo(Connectivity.Web.Services.Unmanaged.Proxy.FileLifeCycleInfo* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileRevisionInfo* CloneFileRevisionInfo(Connectivity.Web.Services.Unmanaged.Proxy.FileRevisionInfo* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe VaacUtil.Exceptions.ManagedException* InitManagedException(VaacUtil.Exceptions.ManagedException* p0, std.WideString* p1, std.WideString* p2, std.WideString* p3);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.File* CopyFile(Connectivity.Web.Services.Unmanaged.Proxy.File* p0, Connectivity.Web.Services.Unmanaged.Proxy.File* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.File* MoveFile(Connectivity.Web.Services.Unmanaged.Proxy.File* p0, Connectivity.Web.Services.Unmanaged.Proxy.File* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.File* AssignFile(Connectivity.Web.Services.Unmanaged.Proxy.File* p0, Connectivity.Web.Services.Unmanaged.Proxy.File* p1);
    /// <summary>
    /// The Destroy, Copy, Move, Assign and Clone families below each take pointers to one proxy
    /// type. Destroy takes only the object, while Copy, Move and Assign take two objects of that
    /// type and return one.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyFile(Connectivity.Web.Services.Unmanaged.Proxy.File* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyFilePath(Connectivity.Web.Services.Unmanaged.Proxy.FilePath* p0);
    /// <summary>
    /// ReleaseFileAssoc calls this to tear down an association before it decides, from bit 0 of its
    /// flag, whether to free the 1080-byte block.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyFileAssociation(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociation* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.Folder* CopyFolder(Connectivity.Web.Services.Unmanaged.Proxy.Folder* p0, Connectivity.Web.Services.Unmanaged.Proxy.Folder* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.Folder* AssignFolder(Connectivity.Web.Services.Unmanaged.Proxy.Folder* p0, Connectivity.Web.Services.Unmanaged.Proxy.Folder* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.Folder* MoveFolder(Connectivity.Web.Services.Unmanaged.Proxy.Folder* p0, Connectivity.Web.Services.Unmanaged.Proxy.Folder* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyFolder(Connectivity.Web.Services.Unmanaged.Proxy.Folder* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe ATL.ResourceHandle* AssignAtlString(ATL.ResourceHandle* p0, ATL.ResourceHandle* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyAtlString(ATL.ResourceHandle* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Vault.FolderData* CopyFolderData(Vault.FolderData* p0, Vault.FolderData* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Vault.FolderData* AssignFolderData(Vault.FolderData* p0, Vault.FolderData* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.File* CloneFile(Connectivity.Web.Services.Unmanaged.Proxy.File* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroySharedCount(boost.detail.shared_count* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe int VariantClear(tagVARIANT* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyAbsolutePath(VaacUtil.AbsoluteFilePath* p0);
    /// <summary>
    /// DestroyClientError also routes here, treating a Vault.ClientError as base file data.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyBaseFileData(Vault.BaseFileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void ReleaseAnsiString(sbyte* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void CopyCacheManager(Vault.CacheManager* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.WideString* AbsolutePathToString(VaacUtil.AbsoluteFilePath* p0, std.WideString* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyString(std.WideString* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyCacheManager(Vault.CacheManager* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Events.VaultEvent* CreateVaultEvent();
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void AssignCacheManager(Vault.CacheManager* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Vault.CacheManager* CreateCacheManager();
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void ReleaseCacheManager(Vault.CacheManager* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Vault.DataCache* CreateDataCache();
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyDataCache(Vault.DataCache* p0);
    /// <summary>
    /// The bool is marshalled as one byte (U1) instead of the default four-byte Windows BOOL, so
    /// the native side receives a single-byte true or false. The other bool parameters and returns
    /// marked U1 in this file follow the same rule.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern void SetAuthenticate([ MarshalAs(UnmanagedType.U1) ] bool p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyFileAssociationParam(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationParam* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyBom(Connectivity.Web.Services.Unmanaged.Proxy.ProxyBuffer* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.ProxyBuffer* CopyBom(Connectivity.Web.Services.Unmanaged.Proxy.ProxyBuffer* p0, Connectivity.Web.Services.Unmanaged.Proxy.ProxyBuffer* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.ProxyBuffer* MoveBom(Connectivity.Web.Services.Unmanaged.Proxy.ProxyBuffer* p0, Connectivity.Web.Services.Unmanaged.Proxy.ProxyBuffer* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationParam* CopyFileAssociationParam(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationParam* p0, Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationParam* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationParam* MoveFileAssociationParam(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationParam* p0, Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationParam* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe VaultProject.Property* CopyProperty(VaultProject.Property* p0, VaultProject.Property* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void SetServicesValue(Connectivity.Web.Services.Unmanaged.Services* p0, std.LongVector* p1, long p2);
    /// <summary>
    /// Only p8 is marshalled as a one-byte bool. p9 is a raw bool pointer, so the native code
    /// writes its result straight into caller memory without marshalling.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.File* CreateFileInFolder(Connectivity.Web.Services.Unmanaged.Services* p0, Connectivity.Web.Services.Unmanaged.Proxy.File* p1, long p2, std.WideString* p3, std.WideString* p4, std.AssociationParamVector* p5, Connectivity.Web.Services.Unmanaged.Proxy.ProxyBuffer* p6, long p7, [ MarshalAs(UnmanagedType.U1) ] bool p8, bool* p9);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.ProxyBuffer* CreateBom(Connectivity.Web.Services.Unmanaged.Proxy.ProxyBuffer* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationParam* CreateFileAssociationParam(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationParam* p0, long p1, int p2, std.WideString* p3, std.WideString* p4, std.WideString* p5);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.File* GetFileIds(Connectivity.Web.Services.Unmanaged.Proxy.File* p0, long* p1, int* p2);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.WideString* AppendString(std.WideString* p0, std.WideString* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.WideString* GetPropertyName(VaultProject.Property* p0, std.WideString* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static extern unsafe bool IsPropertyReadOnly(VaultProject.Property* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe TimerState* GetPropertyTime(VaultProject.Property* p0, TimerState* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe double GetPropertyNumber(VaultProject.Property* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static extern unsafe bool IsDocumentFile(AcApDocument* p0, Vault.BaseFileData* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void SetFileData(Connectivity.Web.Services.Unmanaged.Proxy.File* p0, Vault.BaseFileData* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void CopyFileData(Connectivity.Web.Services.Unmanaged.Proxy.File* p0, Vault.BaseFileData* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Vault.BaseFileData* SetBaseFileName(Vault.BaseFileData* p0, std.WideString* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe AcApDocManager* acDocManagerPtr();
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void GetPropertyFlag(VaultProject.Property* p0, bool* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void SetPropertyTime(VaultProject.Property* p0, TimerState* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void GetPropertyDouble(VaultProject.Property* p0, double* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe VaultProject.Property* CreatePropertyWithType(VaultProject.Property* p0, std.WideString* p1, std.WideString* p2, Vault.PropertyDataType* p3);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void SetPropertyName(VaultProject.Property* p0, std.WideString* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe VaultProject.Property* CreatePropertyTyped(VaultProject.Property* p0, std.WideString* p1, Vault.PropertyDataType* p2);
    /// <summary>
    /// DestroyBiEu and DestroyBiEv cast their binding objects to a property and tear them down
    /// through this call.
    /// </summary>
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyProperty(VaultProject.Property* p0);
    /// <summary>
    /// ConstructProperty and ConstructPropertyCopy both build a property at the target address
    /// through this call.
    /// </summary>
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe VaultProject.Property* AssignProperty(VaultProject.Property* p0, VaultProject.Property* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void LinkFileToFolder(Connectivity.Web.Services.Unmanaged.Services* p0, long p1, long p2);
    /// <summary>
    /// DeleteFileFromFolder is the caller. It passes the master id first and the parent folder id
    /// second, and only when the master id is non-zero.
    /// </summary>
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void ServicesDeleteFileFromFolder(Connectivity.Web.Services.Unmanaged.Services* p0, long p1, long p2);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe VaacUtil.AbsoluteFilePath* AssignAbsolutePath(VaacUtil.AbsoluteFilePath* p0, std.WideString* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe VaacUtil.Exceptions.VaultProxyException* InitVaultProxyException(VaacUtil.Exceptions.VaultProxyException* p0, Connectivity.Web.Services.Unmanaged.Proxy.Exception* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Vault.BaseFileData* CreateBaseFileData();
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Vault.BaseFileData* AssignBaseFileData(Vault.BaseFileData* p0, Vault.BaseFileData* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe acap.VaacDocManagerAdapter.mutable_document_iterator* BeginMutableIterator(acap.VaacDocManagerAdapter* p0, acap.VaacDocManagerAdapter.mutable_document_iterator* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe acap.VaacDocManagerAdapter.mutable_document_iterator* EndMutableIterator(acap.VaacDocManagerAdapter* p0, acap.VaacDocManagerAdapter.mutable_document_iterator* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyMutableIterator(acap.VaacDocManagerAdapter.mutable_document_iterator* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe acap.VaacDocManagerAdapter.mutable_document_iterator* AssignMutableIterator(acap.VaacDocManagerAdapter.mutable_document_iterator* p0, acap.VaacDocManagerAdapter.mutable_document_iterator* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyGs(Vault.VaultBlock* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Vault.VaultBlock* CopyGs(Vault.VaultBlock* p0, Vault.VaultBlock* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.ReferenceBlock* CopyGt(std.ReferenceBlock* p0, std.ReferenceBlock* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static extern unsafe bool IsSameFileName(FullRWFileName_eq* p0, AcApDocument* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Vault.VaultUIPolicyInZeroDoc* CreateUIPolicy(Vault.VaultUIPolicyInZeroDoc* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe acap.VaacDocManagerAdapter.const_document_iterator* CreateConstIterator(boost.iterators.detail.DocumentIteratorFacade* p0);
    /// <summary>
    /// The Init*Vector functions here take a target iterator, the address of the first element and
    /// the owning container base. CopyDocVector, CopyRasterVector, CopyObjectIdVector,
    /// CopyFileAssocVector and CopyFileVector call them.
    /// </summary>
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.DocumentIterator* InitDocumentVector(std.DocumentIterator* p0, Vault.Images.DocumentWithImage** p1, std._Container_base0* p2);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.RasterImagePosition* InitRasterImageVector(std.RasterImagePosition* p0, AcDbRasterImageDef** p1, std._Container_base0* p2);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.ObjectIdPosition* InitObjectIdVector(std.ObjectIdPosition* p0, AcDbObjectId* p1, std._Container_base0* p2);
    /// <summary>
    /// FindUIPolicyMap and GetUIPolicyMap build map iterators through InitNodeMap. FindUIPolicySet
    /// and GetUIPolicySet use InitNodeSet below in the same way.
    /// </summary>
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.UIPolicyMapIterator* InitNodeMap(std.UIPolicyMapIterator* p0, std.UIPolicyNode* p1, std.UIPolicyMapBase* p2);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.UIPolicySetIterator* InitNodeSet(std.UIPolicySetIterator* p0, std.UIPolicyNode* p1, std.UIPolicyMapBase* p2);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.ReferenceBlock* InitGtFromCount(std.ReferenceBlock* p0, ulong p1, std._Container_base12* p2);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.FileAssocPosition* InitFileAssociationVector(std.FileAssocPosition* p0, Connectivity.Web.Services.Unmanaged.Proxy.FileAssociation* p1, std._Container_base0* p2);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.FilePosition* InitFileVector(std.FilePosition* p0, Connectivity.Web.Services.Unmanaged.Proxy.File* p1, std._Container_base0* p2);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe ATL.IAtlStringMgr* GetAtlStringMgr(ATL.ResourceHandle* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe ATL.ResourceHandle* CreateAtlStringWithMgr(ATL.ResourceHandle* p0, ATL.IAtlStringMgr* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void ReplaceChars(ATL.CharString* p0, char* p1, int p2, char* p3, int p4);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std._Iterator_base12* IncrementIterator(std._Iterator_base12* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe acap.VaacDocManagerAdapter.mutable_document_iterator* AdvanceMutableIterator(acap.VaacDocManagerAdapter.mutable_document_iterator* p0, acap.VaacDocManagerAdapter.mutable_document_iterator* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyIe(std.ScopedCleanup* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe acap.VaacDocManagerAdapter.mutable_document_iterator* CopyMutableIterator(acap.VaacDocManagerAdapter.mutable_document_iterator* p0, acap.VaacDocManagerAdapter.mutable_document_iterator* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void* GetFileBuffer(Connectivity.Web.Services.Unmanaged.Proxy.File* p0, uint p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyIl(std.TempHolderCore* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe vaac_service.CDocData* CloneDocData(vaac_service.CDocData* p0);
    /// <summary>
    /// IteratorNotEquals calls this and negates the result, after casting its two facade iterators
    /// to const document iterators.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static extern unsafe bool ConstIteratorEquals(acap.VaacDocManagerAdapter.const_document_iterator* p0, acap.VaacDocManagerAdapter.const_document_iterator* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe AcDbObjectId* GetObjectId(AcDbObject* p0, AcDbObjectId* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe int ParseShort(std.WideString* p0, short* p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe acap.DocumentContext* CreateGo();
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Acad.ErrorStatus CloseObject(AcDbObject* p0);
    /// <summary>
    /// The five-argument form. The fourth argument is a one-byte bool and the fifth a class
    /// pointer. The four-argument overload further down passes null as that class pointer.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Acad.ErrorStatus acdbOpenObject(AcDbObject** p0, AcDbObjectId p1, AcDb.OpenMode p2, [ MarshalAs(UnmanagedType.U1) ] bool p3, AcRxClass* p4);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe AcApDocument** GetDocumentPointer(acap.VaacDocManagerAdapter.mutable_document_iterator* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe acap.VaacDocManagerAdapter* InitDocManagerAdapter(acap.VaacDocManagerAdapter* p0, AcApDocManager* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.WideString* GetServiceString(Connectivity.Web.Services.Unmanaged.Services* p0, std.WideString* p1, std.WideString* p2);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void SetAbsolutePathFlag(VaacUtil.AbsoluteFilePath* p0, [ MarshalAs(UnmanagedType.U1) ] bool p1);
    /// <summary>
    /// Paired with IsStringNotEmpty further down. IsFullPathValid uses the not-empty form.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static extern unsafe bool IsStringEmpty(std.WideString* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void SetDocumentName(AcApDocument* p0, std.WideString* p1, [ MarshalAs(UnmanagedType.U1) ] bool p2);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static extern unsafe bool IsBaseFileValid(Vault.BaseFileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.WideString* GetBaseFileName(Vault.BaseFileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.WideString* GetAttachmentName(IAttachment.FileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.WideString* GetBaseFilePath(Vault.BaseFileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void SetBaseFileFlag(Vault.BaseFileData* p0, [ MarshalAs(UnmanagedType.U1) ] bool p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe boost.OptionalTime* GetBaseFileTime(Vault.BaseFileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.Folder* GetFolderByPath(Connectivity.Web.Services.Unmanaged.Services* p0, Connectivity.Web.Services.Unmanaged.Proxy.Folder* p1, std.WideString* p2);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe char* GetCharBuffer(ATL.CharString* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe int GetCharCount(ATL.CharString* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyDocData(vaac_service.CDocData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static extern unsafe bool IsClassDerived(AcRxClass* p0, AcRxClass* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.WideString* ConcatStrings(std.WideString* p0, std.WideString* p1, std.WideString* p2);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void ClearString(std.WideString* p0);
    /// <summary>
    /// Both chars are marshalled as unsigned 16-bit values (U2), so each crosses as one UTF-16 code
    /// unit.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void ReplaceCharInString(std.WideString* p0, [ MarshalAs(UnmanagedType.U2) ] char p1, [ MarshalAs(UnmanagedType.U2) ] char p2);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.WideString* AssignStringRange(std.WideString* p0, std.WideString* p1, std.WideString* p2);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static extern unsafe bool StringEquals(std.WideString* p0, std.WideString* p1, std.WideString* p2);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.WideString* GetSpecialFolderPath(std.WideString* p0, VaacUtil.Environment.SpecialFolder p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyCompWritebackProp(Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp* CopyCompWritebackProp(Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp* p0, Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp* MoveCompWritebackProp(Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp* p0, Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp* CloneCompWritebackProp(Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.ProxyBuffer* GetBomForFile(Connectivity.Web.Services.Unmanaged.Services* p0, Connectivity.Web.Services.Unmanaged.Proxy.ProxyBuffer* p1, long p2);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe int ParseInt(char* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Resolve.Unmanaged.UnmanagedResolver* CreateResolver(Connectivity.Resolve.Unmanaged.UnmanagedResolver* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyResolver(Connectivity.Resolve.Unmanaged.UnmanagedResolver* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyLocalFileMetaData(Connectivity.Unmanaged.VaultLocalFileMetaData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe int* GetLocalFileSize(Connectivity.Unmanaged.VaultLocalFileMetaData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe int* GetLocalFileFlags(Connectivity.Unmanaged.VaultLocalFileMetaData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static extern unsafe bool IsLocalFileReadOnly(Connectivity.Unmanaged.VaultLocalFileMetaData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyAutoSysVar(IArxUtil.AutoSysVar* p0);
    /// <summary>
    /// ReleaseFileAssocArray calls this before it decides whether to free the 24-byte block itself.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyFileAssociationArray(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray* CopyFileAssociationArray(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray* p0, Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray* MoveFileAssociationArray(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray* p0, Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void DestroyFolderArray(Connectivity.Web.Services.Unmanaged.Proxy.FolderArray* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static extern unsafe bool IsStringNotEmpty(std.WideString* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe long GetAttachmentSize(IAttachment.FileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void SetBaseFileSize(Vault.BaseFileData* p0, long p1);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void SetLocalFileMetaData(Vault.BaseFileData* p0, Connectivity.Unmanaged.VaultLocalFileMetaData* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Unmanaged.VaultLocalFileMetaData* GetLocalFileTimes(Connectivity.Unmanaged.VaultLocalFileMetaData* p0, int* p1, _FILETIME* p2, _FILETIME* p3, int* p4);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe _FILETIME GetStringFileTime(std.WideString* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.WideString* SetAttachmentName(IAttachment.FileData* p0, std.WideString* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe _FILETIME GetStringModifiedTime(std.WideString* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe long GetBaseFileId(Vault.BaseFileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe long GetBaseFileVersion(Vault.BaseFileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe long GetBaseFileMasterId(Vault.BaseFileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static extern unsafe bool IsBaseFileCheckedOut(Vault.BaseFileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe long GetBaseFileLocalSize(Vault.BaseFileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe boost.OptionalLock* GetBaseFileLock(Vault.BaseFileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.ResolvedFileList* ResolveFiles(Connectivity.Resolve.Unmanaged.UnmanagedResolver* p0, std.ResolvedFileList* p1, std.StringVector* p2, std.FileAssocArrayVector* p3, std.ResolveMap* p4, [ MarshalAs(UnmanagedType.U1) ] bool p5);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void ApplyResolve(Connectivity.Resolve.Unmanaged.UnmanagedResolver* p0, std.ResolveResultList* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe IArxUtil.AutoSysVar* SetAutoSysVar(IArxUtil.AutoSysVar* p0, std.WideString* p1, short p2);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.ServiceList* GetServiceList(Connectivity.Web.Services.Unmanaged.Services* p0, std.ServiceList* p1, std.LongVector* p2);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe std.FileAssocArrayVector* QueryFileAssociations(Connectivity.Web.Services.Unmanaged.Services* p0, std.FileAssocArrayVector* p1, std.LongVector* p2, int p3, [ MarshalAs(UnmanagedType.U1) ] bool p4, [ MarshalAs(UnmanagedType.U1) ] bool p5);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Vault.LocalFileDataStatus.Value GetLocalFileStatus(Vault.BaseFileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe Connectivity.Unmanaged.VaultLocalFileMetaData* SetLocalFileName(Connectivity.Unmanaged.VaultLocalFileMetaData* p0, std.WideString* p1);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe long GetBaseFileSize(Vault.BaseFileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static extern unsafe bool IsBaseFileLatest(Vault.BaseFileData* p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern void _Init_thread_wait(uint p0);
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern void _Init_thread_notify();
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern void _Init_thread_unlock();
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern void _Init_thread_lock();
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void** __current_exception_context();
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern void terminate();
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void** __current_exception();
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern unsafe void* _getFiberPtrId();
    /// <summary>
    /// RunExitCallback calls this only while NativeCrtInitialized is true, and then clears that
    /// flag so a later call skips it.
    /// </summary>
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern void _cexit();
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern void Sleep(uint p0);
    [ DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl) ]
    [ MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity ]
    internal static extern void abort();
    [ MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity ]
    internal static extern void __security_init_cookie();

    /// <summary>
    /// Returns f unchanged. A_0 is never read, so the result depends on the first argument alone.
    /// </summary>
    internal static unsafe Vault.Instrumentation.CipHelper* ReturnCipHelper(Vault.Instrumentation.CipHelper* f, Vault.Instrumentation.CipHelper* A_0) {
        return f;
    }

    /// <summary>
    /// Any CompareStrings result other than 0, whether negative or positive, gives false.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool SameProductName(std.WideString* productName, Connectivity.Web.Services.Unmanaged.Proxy.Product* product) {
        // The product is read as a string at its start address, so the product name must be its
        // first field. The comparison ignores case and order.
        return CompareStrings(productName, (std.WideString*)product, VaacUtil.StringOrder.Enum.IgnoreOrder, VaacUtil.StringCase.Enum.IgnoreCase) == 0;
    }

    internal static void NoOp() {
        return;
    }

    internal static unsafe Vault.Instrumentation.CipHelper* ReturnCipHelperSelf(Vault.Instrumentation.CipHelper* f) {
        return f;
    }

    /// <summary>
    /// Does nothing with f. No teardown or memory release happens here, so whatever f points to
    /// stays as it was.
    /// </summary>
    internal static unsafe void ReleaseCipHelper(Vault.Instrumentation.CipHelper* f) {
        return;
    }

    internal static unsafe void AssignRange(std.RangeHolder* f, std.RangeElement* s) {
        AssignRangeCore(f, s);
    }

    internal static unsafe void DestroyRange(std.RangeHolder* f) {
        DestroyRangeCore(f);
    }

    internal static unsafe void DestroyAu(std.NameList* f) {
        DestroyNameList(f);
    }

    /// <summary>
    /// Every allocator helper in this file follows this pattern and differs only in element size
    /// and limit. It rejects counts whose byte size would overflow, sends sizes of 4096 bytes or
    /// more to AllocateAligned and smaller sizes to AllocateMemory, and returns null for zero.
    /// </summary>
    internal static unsafe std.RangeElement* AllocateAtArray(std.RangeAllocator* f, ulong _Count) {
        // Overflow guard: 288230376151711743 × 64 is just under 2^64, so any larger count would
        // make the byte size below wrap around. This throws instead of allocating a too-small
        // block.
        if (_Count > 288230376151711743UL) {
            // Reached only for counts above the limit. Example: 288230376151711744 elements (2^58)
            // would need exactly 2^64 bytes, which wraps to 0 in a ulong and would otherwise pass
            // as an empty request.
            ThrowLengthError();
        } // endif

        // Example: 3 elements × 64 bytes = 192 bytes, which takes the plain AllocateMemory path.
        ulong s = _Count * 64UL;
        void* t;
        // Blocks of 4096 bytes or more go through AllocateAligned. They must be released by the
        // matching aligned path, not by plain delete.
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            // A count of zero returns null without allocating. Callers must accept null for an
            // empty request.
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (std.RangeElement*)t;
    }

    /// <summary>
    /// Nothing is released or reset. The storage f points to is left as it was.
    /// </summary>
    internal static unsafe void DestroyBxty(std.StringValue._Bxty* f) {
        return;
    }

    internal static unsafe void DestroyBl(std.StringStorage* f) {
        return;
    }

    /// <summary>
    /// A fixed maximum. Length checks compare against this value, not against available memory.
    /// </summary>
    internal static unsafe ulong GetMaxStringSize(std.WideString* f) {
        // 9223372036854775806 is 2^63−2, one below the largest count AllocateCharBuffer accepts.
        return 9223372036854775806UL;
    }

    internal static unsafe char* AllocateCharBuffer(std.CharAllocator* f, ulong _Count) {
        // The limit is 2^63−1 chars. Doubling it for two-byte chars still fits in a ulong, so the
        // byte size below cannot wrap.
        if (_Count > 9223372036854775807UL) {
            ThrowLengthError();
        } // endif

        // Two bytes per char; for example, 100 chars need 200 bytes.
        ulong s = _Count * 2UL;
        void* t;
        // Example: 2048 chars make 4096 bytes, the smallest size that goes to AllocateAligned.
        // 2047 chars make 4094 bytes and stay on AllocateMemory.
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (char*)t;
    }

    /// <summary>
    /// Uses the same order and case flags as SameProductName, so two strings that differ only in
    /// letter case count as equal.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool StringsEqual(std.WideString* str1, std.WideString* str2) {
        return CompareStrings(str1, str2, VaacUtil.StringOrder.Enum.IgnoreOrder, VaacUtil.StringCase.Enum.IgnoreCase) == 0;
    }

    internal static unsafe std.WideString* AssignString(std.WideString* f, std.WideString* _Right) {
        // Self-assignment returns early. Otherwise TidyString would free the source before
        // CopyString reads from it.
        if (f == _Right) {
            return f;
        } // endif

        TidyString(f);
        CopyString(f, _Right);
        // Returns f so the result can be used the way an assignment operator's result is used.
        return f;
    }

    /// <summary>
    /// _initatexit_m must have set up the exit list before this call, because _atexit_m adds
    /// AtExitCleanup to that list.
    /// </summary>
    internal static unsafe void RegisterAtExit() {
        // The handler runs from the module exit list set up by _initatexit_m.
        _atexit_m((delegate*<void>)(&AtExitCleanup));
    }

    internal static unsafe PreferenceStorageMgr* ReturnPreferenceMgr(PreferenceStorageMgr* f) {
        return f;
    }

    /// <summary>
    /// f is never read. The value comes from ReadPreferenceBool with the category, preference name
    /// and fallback passed through unchanged.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool GetPreferenceBool(PreferenceStorageMgr* f, std.WideString* categoryName, std.WideString* prefName, [ MarshalAs(UnmanagedType.U1) ] bool defaultValue) {
        return ReadPreferenceBool(categoryName, prefName, defaultValue);
    }

    /// <summary>
    /// f is never read. The save goes to the shared Preferences object of the add-in entry point.
    /// </summary>
    internal static unsafe void SavePreferences(PreferenceStorageMgr* f) {
        Autodesk.DataManagement.Addin.Framework.Entry.Preferences.Save();
    }

    /// <summary>
    /// Writes zero to the first byte of f only and leaves every other byte unchanged. ClearDw below
    /// does the same to the time variant.
    /// </summary>
    internal static unsafe boost.OptionalFlag* ClearDp(boost.OptionalFlag* f) {
        *(sbyte*)f = 0;
        return f;
    }

    internal static unsafe boost.OptionalTime* ClearDw(boost.OptionalTime* f) {
        *(sbyte*)f = 0;
        return f;
    }

    internal static unsafe std._Container_proxy* AllocateContainerProxy(std.ProxyAllocator* f, ulong _Count) {
        // Same overflow guard for 16-byte elements: the limit is (2^64−1)/16.
        if (_Count > 1152921504606846975UL) {
            ThrowLengthError();
        } // endif

        // Example: 256 proxies need 4096 bytes and take the aligned path. 255 proxies need 4080
        // bytes and use AllocateMemory.
        ulong s = _Count * 16UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (std._Container_proxy*)t;
    }

    internal static unsafe std.ResolveNode* AllocateCz(std.ResolveNodeAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/96 for 96-byte nodes. Example: 50 nodes need 4800 bytes, which takes
        // the aligned path.
        if (_Count > 192153584101141162UL) {
            ThrowLengthError();
        } // endif

        ulong s = _Count * 96UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (std.ResolveNode*)t;
    }

    internal static unsafe PropertyWriteback.AcadCompWritebackProp* AllocateAcadCompWriteback(std.AcadCompWritebackAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/168 for 168-byte elements.
        if (_Count > 109802048057794950UL) {
            ThrowLengthError();
        } // endif

        // Example: 24 elements need 4032 bytes and use AllocateMemory. 25 elements need 4200 bytes
        // and go to AllocateAligned.
        ulong s = _Count * 168UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (PropertyWriteback.AcadCompWritebackProp*)t;
    }

    internal static unsafe Vault.File_c* AllocateFileC(std.FileCAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/960. With 960-byte elements, even 5 of them (4800 bytes) take the
        // aligned path.
        if (_Count > 19215358410114116UL) {
            ThrowLengthError();
        } // endif

        // Four elements (3840 bytes) are the most that stay below the 4096-byte threshold.
        ulong s = _Count * 960UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (Vault.File_c*)t;
    }

    internal static unsafe Vault.File_c** AllocateFileCPointers(std.FileCPointerAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/8 for pointer-sized elements. Example: 512 pointers are exactly 4096
        // bytes and go to AllocateAligned.
        if (_Count > 2305843009213693951UL) {
            ThrowLengthError();
        } // endif

        ulong s = _Count * 8UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (Vault.File_c**)t;
    }

    /// <summary>
    /// The _variant_t pointer is cast directly to tagVARIANT, so the wrapper's storage must begin
    /// with the VARIANT data that VariantClear works on.
    /// </summary>
    internal static unsafe void ClearVariant(_variant_t* f) {
        VariantClear((tagVARIANT*)f);
    }

    /// <summary>
    /// Same as RegisterAtExit but adds AtExitCleanupBop, so it also depends on _initatexit_m having
    /// set up the list.
    /// </summary>
    internal static unsafe void RegisterAtExitBop() {
        _atexit_m((delegate*<void>)(&AtExitCleanupBop));
    }

    /// <summary>
    /// Reads the ModuleReady flag and changes no state.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static bool IsModuleReady() {
        return ModuleReady;
    }

    /// <summary>
    /// Reads the auto-login setting from the shared Preferences object of the framework entry
    /// point. The extension member name is used exactly as spelled.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static bool IsAutoLogin() {
        return Autodesk.DataManagement.Addin.Framework.Configuration.VdfExtension.Preferenes.IsAutoLogin(Autodesk.DataManagement.Addin.Framework.Entry.Preferences);
    }

    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool IsAnyFeatureSupported(Vault.Manager* f) {
        // With no active connection, both checks yield false rather than throwing. The same holds
        // for the single-feature checks below.
        return Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection?.IsFeatureSupported(Autodesk.DataManagement.Addin.Vault.Feature.CheckOutMultipleVersion) == true || Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection?.IsFeatureSupported(Autodesk.DataManagement.Addin.Vault.Feature.UndoCheckOutNewerVersion) == true;
    }

    /// <summary>
    /// Each numbered check tests a single feature on the active connection and returns true only
    /// when a connection exists and reports that feature.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool IsFeature0Supported(Vault.Manager* f) {
        return Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection?.IsFeatureSupported(Autodesk.DataManagement.Addin.Vault.Feature.CheckOutMultipleVersion) == true;
    }

    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool IsFeature1Supported(Vault.Manager* f) {
        return Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection?.IsFeatureSupported(Autodesk.DataManagement.Addin.Vault.Feature.UndoCheckOutNewerVersion) == true;
    }

    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool IsFeature3Supported(Vault.Manager* f) {
        return Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection?.IsFeatureSupported(Autodesk.DataManagement.Addin.Vault.Feature.UploadNewerCheckedOut) == true;
    }

    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool IsFeature4Supported(Vault.Manager* f) {
        return Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection?.IsFeatureSupported(Autodesk.DataManagement.Addin.Vault.Feature.UpdateReferencedFilesComponent) == true;
    }

    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool IsMultiSiteEnabled(Vault.Manager* f) {
        // False when there is no active connection.
        return Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection?.IsMultiSiteSupported == true;
    }

    /// <summary>
    /// False when there is no active connection, and false when the connection reports replication
    /// as off.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool IsReplicationEnabled(Vault.Manager* f) {
        return Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection?.IsReplicationEnabled == true;
    }

    /// <summary>
    /// Takes no input and returns nothing. It tells VaultOptionUtil to reload the option for
    /// writing bool properties as numbers.
    /// </summary>
    internal static void ReloadVaultOptions() {
        Connectivity.Application.VaultBase.Utils.VaultOptionUtil.ReloadWriteBoolPropertyAsNumber();
    }

    /// <summary>
    /// The new pointer is stored before the old one is destroyed, so the holder never points to a
    /// freed object. Passing the current pointer again would free the object still in use.
    /// </summary>
    internal static unsafe void ReplaceManager(std.ManagerPointer* f, Vault.Manager* _Ptr) {
        // s keeps the old manager so it can still be torn down after the holder has been pointed
        // at _Ptr.
        Vault.Manager* s = *(Vault.Manager**)f;
        *(Vault.Manager**)f = _Ptr;
        if (s != null) {
            // DestroyManager runs the teardown on the old object first, and delete returns its
            // memory after that. In the reverse order the teardown would run on memory already
            // freed.
            DestroyManager(s);
            // Frees 112 bytes; this must match the size the manager was allocated with.
            delete(s, 112UL);
        } // endif
    }

    internal static unsafe void DestroyBw(std.StringVector* f) {
        DestroyStringVector(f);
    }

    /// <summary>
    /// The error is torn down as base file data, so a Vault.ClientError must begin with the
    /// Vault.BaseFileData layout.
    /// </summary>
    internal static unsafe void DestroyClientError(Vault.ClientError* f) {
        DestroyBaseFileData((Vault.BaseFileData*)f);
    }

    /// <summary>
    /// The folder is destroyed as a generic project item, so its start must match the
    /// VaultProject.ProjectItem layout.
    /// </summary>
    internal static unsafe void DestroyProjectFolder(VaultProject.Folder* f) {
        DestroyProjectItem((VaultProject.ProjectItem*)f);
    }

    /// <summary>
    /// Only runs when createFileMasterId is non-zero. Any exception from the service is swallowed,
    /// so the caller gets no sign of failure.
    /// </summary>
    internal static unsafe void DeleteFileFromFolder(long createFileMasterId, long parentFolderId) {
        // The services pointer is fetched outside the try block. A failure here reaches the
        // caller, unlike a failure in the delete call below.
        Connectivity.Web.Services.Unmanaged.Services* connSvc = GetServices(GetKnowledgeVaultContext());
        try {
            if (createFileMasterId != 0L) {
                ServicesDeleteFileFromFolder(connSvc, createFileMasterId, parentFolderId);
            } // endif
        } catch (System.Exception) {
            return;
        }
    }

    /// <summary>
    /// The binding object is torn down as a property, so it must start with a VaultProject.Property
    /// layout. DestroyBiEv does the same for bound blocks.
    /// </summary>
    internal static unsafe void DestroyBiEu(boost.Bind.PropertyBinding* f) {
        DestroyProperty((VaultProject.Property*)f);
    }

    internal static unsafe void DestroyBiEv(boost.Bind.BoundBlock* f) {
        DestroyProperty((VaultProject.Property*)f);
    }

    /// <summary>
    /// errLog goes only to AddFolderPropertiesCore. ApplyAddedProperties works from the folder,
    /// viewed as a project item, and the added-property vector.
    /// </summary>
    internal static unsafe Vault.ErrorCode.eErrorCode AddFolderProperties(VaultProject.Folder* f, Vault.ErrorLog* errLog, std.PropertyVector* properties, std.PropertyVector* addedProperties) {
        Vault.ErrorCode.eErrorCode e;
        // Added properties are applied only on eSuccess. On any other code they are left unapplied
        // and the code is returned as is.
        e = AddFolderPropertiesCore(f, errLog, properties, addedProperties);
        if (e == Vault.ErrorCode.eErrorCode.eSuccess) {
            ApplyAddedProperties((VaultProject.ProjectItem*)f, addedProperties);
        } // endif

        return e;
    }

    internal static void PopulateParentFolders(ref System.Collections.Generic.List<Connectivity.Services.Document.File> files) {
        // Returns one folder list per file, in the same order as the files. The loop relies on
        // that alignment.
        System.Collections.Generic.List<System.Collections.Generic.List<Connectivity.Services.Document.Folder>> parentFoldersDArray = Connectivity.Explorer.Document.RequestWrapper.GetParentFoldersByFilesRequestWrapper(files);
        // Throws if there is no active connection; this method does not check for null.
        Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.Connection;
        // files is passed by ref but only its elements are changed; the list itself is never
        // replaced. Example: with three files, parentFoldersDArray[2] supplies the folders given
        // to files[2].
        for (int i = 0; i < files.Count; ++i) {
            files[i].ParentFolders(vdfConn, parentFoldersDArray[i].ToArray());
        } // endfor
    }

    internal static System.Collections.Generic.List<Connectivity.Services.Document.File> GetFilesByIds(System.Collections.Generic.HashSet<long> fileIdsSet) {
        System.Collections.Generic.List<Connectivity.Services.Document.File> files = new System.Collections.Generic.List<Connectivity.Services.Document.File>();
        // Both null and empty input return a new empty list without contacting the server.
        if (fileIdsSet == null || fileIdsSet.Count < 1) {
            return files;
        } // endif

        System.Collections.Generic.List<long> fileIds = new System.Collections.Generic.List<long>();
        // The set is copied to a list because the service takes an array. The set also removes
        // duplicate ids beforehand.
        foreach (long fileId in fileIdsSet) {
            fileIds.Add(fileId);
        } // endfor

        // ActiveConnection is read without a null check, so this line throws when no connection is
        // active. The empty-input case above returns before reaching it.
        Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.Connection;
        Autodesk.Connectivity.WebServices.File[] sfiles = Connectivity.Proxies.Document.DocumentServiceMethods.Instance.GetFilesByIds(vdfConn, fileIds.ToArray());
        // The result has one entry per record the server returned, which may be fewer than the ids
        // requested.
        for (int i = 0; i < sfiles.Length; ++i) {
            Autodesk.Connectivity.WebServices.File sfile = sfiles[i];
            // Each service record is wrapped in a new document File, in the order the server
            // returned them.
            files.Add(new Connectivity.Services.Document.File(sfile));
        } // endfor

        return files;
    }

    internal static System.Collections.Generic.IEnumerable<Autodesk.Connectivity.WebServices.FileAssocLite> GetLatestFileAssociation(System.Collections.Generic.List<long> fileIdArray) {
        // Both null and empty input return an empty result without a server call.
        if(fileIdArray == null || fileIdArray.Count < 1)
            return new System.Collections.Generic.List<Autodesk.Connectivity.WebServices.FileAssocLite>();

        Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.Connection;
        Autodesk.DataManagement.Client.Framework.Vault.Settings.FileRelationshipGatheringSettings settings = new Autodesk.DataManagement.Client.Framework.Vault.Settings.FileRelationshipGatheringSettings();
        // Uses latest versions and collects both parents and children, so the result holds links
        // in both directions around each id.
        settings.VersionGatheringOption = Autodesk.DataManagement.Client.Framework.Vault.Currency.VersionGatheringOption.Latest;
        settings.IncludeChildren = true;
        settings.IncludeParents = true;
        // The list is passed on as is, without the copy through a set that GetFilesByIds makes.
        return vdfConn.FileManager.GetFileAssociationLites(fileIdArray, settings);
    }

    /// <summary>
    /// f is cast to both the tree and its node allocator, so both views share the map's start
    /// address.
    /// </summary>
    internal static unsafe void DestroyFa(std.StringMap* f) {
        DestroyStringMapTree((std.StringMapTree*)f, (std.StringMapNodeAllocator*)f);
    }

    /// <summary>
    /// The node address from FindKeyNode is written into the first 8 bytes of s, and s is returned,
    /// so the result iterator is built in caller storage.
    /// </summary>
    internal static unsafe std.StringKeyMapIterator* FindKey(std.StringKeyMap* f, std.StringKeyMapIterator* s, std.WideString* _Keyval) {
        *(long*)s = FindKeyNode(f, _Keyval);
        return s;
    }

    internal static unsafe void AssignDataFile(std.DataFileVector* f, VaultProject.DataFile* s) {
        AssignDataFileCore(f, s);
    }

    internal static unsafe void DestroyEz(std.DataFileVector* f) {
        DestroyDataFileVector(f);
    }

    internal static unsafe void DestroyFj(std.AssociationParamVector* f) {
        DestroyAssociationParamVector(f);
    }

    internal static unsafe void DestroyEy(std.FolderVector* f) {
        DestroyFolderVector(f);
    }

    internal static unsafe void AddProperty(std.PropertyVector* f, VaultProject.Property* s) {
        AddPropertyCore(f, s);
    }

    internal static unsafe void InsertProperty(std.PropertyVector* f, VaultProject.Property* s) {
        InsertPropertyCore(f, s);
    }

    internal static unsafe void ClearProperties(std.PropertyVector* f) {
        DestroyPropertyVector(f);
    }

    internal static unsafe void AddLong(std.LongVector* f, long* s) {
        AddLongCore(f, s);
    }

    internal static unsafe void ClearLongs(std.LongVector* f) {
        DestroyLongVector(f);
    }

    internal static unsafe void AddString(std.StringVector* f, std.WideString* _Val) {
        AddStringCore(f, _Val);
    }

    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool StringLess(std.WideString* _Left, std.WideString* _Right) {
        return StringLessCore(_Left, _Right);
    }

    /// <summary>
    /// Nothing runs for the range: long elements hold no resources, and the memory between _First
    /// and _Last is left for its owner to free.
    /// </summary>
    internal static unsafe void DestroyLongRange(long* _First, long* _Last, std.LongAllocator* _Al) {
        return;
    }

    /// <summary>
    /// The holder's first 8 bytes are read as the address of the owned string vector.
    /// </summary>
    internal static unsafe void DestroyFz(std.StringVectorHolder* f) {
        ulong s = (ulong)(*(long*)f);
        // A zero pointer means nothing is held, so there is nothing to destroy.
        if (s != 0UL) {
            DestroyStringVector((std.StringVector*)s);
        } // endif
    }

    internal static unsafe void DestroyGa(std.PropertyVectorHolder* f) {
        ulong s = (ulong)(*(long*)f);
        // A zero pointer means nothing is held.
        if (s != 0UL) {
            DestroyPropertyVector((std.PropertyVector*)s);
        } // endif
    }

    internal static unsafe std.StringMapNode* AllocateFl(std.StringMapNodeAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/72 for 72-byte map nodes.
        if (_Count > 256204778801521550UL) {
            ThrowLengthError();
        } // endif

        ulong s = _Count * 72UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (std.StringMapNode*)t;
    }

    internal static unsafe VaultProject.Property* AllocateProperties(std.PropertyAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/80 for 80-byte properties.
        if (_Count > 230584300921369395UL) {
            ThrowLengthError();
        } // endif

        // Example: 51 properties need 4080 bytes and use AllocateMemory. 52 need 4160 bytes and go
        // to AllocateAligned.
        ulong s = _Count * 80UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (VaultProject.Property*)t;
    }

    internal static unsafe Vault.ClientError* AllocateClientErrors(std.ClientErrorAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/48 for 48-byte entries.
        if (_Count > 384307168202282325UL) {
            ThrowLengthError();
        } // endif

        // Example: 85 entries need 4080 bytes and stay on AllocateMemory. 86 need 4128 bytes and
        // go aligned.
        ulong s = _Count * 48UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (Vault.ClientError*)t;
    }

    internal static unsafe Vault.ServerError* AllocateServerErrors(std.ServerErrorAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/88 for 88-byte entries.
        if (_Count > 209622091746699450UL) {
            ThrowLengthError();
        } // endif

        // Example: 46 entries need 4048 bytes and use AllocateMemory. 47 need 4136 bytes and go
        // aligned.
        ulong s = _Count * 88UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (Vault.ServerError*)t;
    }

    internal static unsafe std.WideString* AllocateStrings(std.StringAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/32 for 32-byte string objects.
        if (_Count > 576460752303423487UL) {
            ThrowLengthError();
        } // endif

        // Example: 127 strings need 4064 bytes and use AllocateMemory. 128 need exactly 4096 bytes
        // and go aligned.
        ulong s = _Count * 32UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (std.WideString*)t;
    }

    internal static unsafe VaultProject.DataFile* AllocateDataFiles(std.DataFileAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/160 for 160-byte entries.
        if (_Count > 115292150460684697UL) {
            ThrowLengthError();
        } // endif

        // Example: 25 entries need 4000 bytes and use AllocateMemory. 26 need 4160 bytes and go
        // aligned.
        ulong s = _Count * 160UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (VaultProject.DataFile*)t;
    }

    internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationParam* AllocateFileAssociationParams(std.AssociationParamAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/176 for 176-byte entries.
        if (_Count > 104811045873349725UL) {
            ThrowLengthError();
        } // endif

        // Example: 23 entries need 4048 bytes and use AllocateMemory. 24 need 4224 bytes and go
        // aligned.
        ulong s = _Count * 176UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationParam*)t;
    }

    internal static unsafe VaultProject.Folder* AllocateFolders(std.FolderAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/104 for 104-byte entries.
        if (_Count > 177372539170284150UL) {
            ThrowLengthError();
        } // endif

        // Example: 39 folders need 4056 bytes and use AllocateMemory. 40 need 4160 bytes and go
        // aligned.
        ulong s = _Count * 104UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (VaultProject.Folder*)t;
    }

    internal static unsafe long* AllocateLongs(std.LongAllocator* f, ulong _Count) {
        // The limit is (2^64−1)/8 for 8-byte longs. Example: 512 longs need exactly 4096 bytes and
        // take the aligned path.
        if (_Count > 2305843009213693951UL) {
            ThrowLengthError();
        } // endif

        ulong s = _Count * 8UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (long*)t;
    }

    /// <summary>
    /// The allocator argument is never read. The new property at _Ptr is filled from f through
    /// AssignProperty, and ConstructPropertyCopy below does exactly the same.
    /// </summary>
    internal static unsafe void ConstructProperty(std.PropertyAllocator* __unnamed000, VaultProject.Property* _Ptr, VaultProject.Property* f) {
        AssignProperty(_Ptr, f);
    }

    internal static unsafe void ConstructPropertyCopy(std.PropertyAllocator* __unnamed000, VaultProject.Property* _Ptr, VaultProject.Property* f) {
        AssignProperty(_Ptr, f);
    }

    internal static unsafe void DestroyGl(std.ErrorList* f) {
        DestroyErrorListCore((std.ErrorListCore*)f);
    }

    /// <summary>
    /// Reads the enum's storage as a 32-bit int, so the enum must be four bytes wide.
    /// </summary>
    internal static unsafe int GetFileTypeValue(Attachment.FileType.Enum* f) {
        return *(int*)f;
    }

    internal static void SetAllowFlag([ MarshalAs(UnmanagedType.U1) ] bool bAllow) {
        AllowFlag = bAllow;
    }

    /// <summary>
    /// OutdatedFlag is static, so SetOutdatedFlag and IsOutdated share one value for all callers.
    /// AllowFlag above is shared the same way.
    /// </summary>
    internal static void SetOutdatedFlag([ MarshalAs(UnmanagedType.U1) ] bool bOutDated) {
        OutdatedFlag = bOutDated;
    }

    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static bool IsOutdated() {
        return OutdatedFlag;
    }

    /// <summary>
    /// Compares the element addresses held in the first 8 bytes of each iterator and returns true
    /// when they differ.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool IterEquals(std.FilePathIterator* f, std.FilePathIterator* _Right) {
        return *(long*)f != *(long*)_Right;
    }

    /// <summary>
    /// The iterator's first 8 bytes hold the address of its current element, which is returned as a
    /// FilePath pointer.
    /// </summary>
    internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.FilePath* GetIterFilePath(std.FilePathIterator* f) {
        return *(Connectivity.Web.Services.Unmanaged.Proxy.FilePath**)f;
    }

    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool IterPtrEquals(std.RasterImageIterator* f, std.RasterImageIterator* _Right) {
        return *(long*)f != *(long*)_Right;
    }

    /// <summary>
    /// Advances the stored address by 8 bytes, one pointer slot. Example: an iterator at 0x1000
    /// moves to 0x1008.
    /// </summary>
    internal static unsafe std.RasterImageIterator* IncrementPtrIter(std.RasterImageIterator* f) {
        *(long*)f = *(long*)f + 8L;
        return f;
    }

    internal static unsafe AcDbRasterImageDef** GetPtrIterValue(std.RasterImageIterator* f) {
        return *(AcDbRasterImageDef***)f;
    }

    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool ObjectIdIterEquals(std.ObjectIdIterator* f, std.ObjectIdIterator* _Right) {
        return *(long*)f != *(long*)_Right;
    }

    /// <summary>
    /// Each AcDbObjectId takes 8 bytes here, so one step moves the stored address by 8.
    /// </summary>
    internal static unsafe std.ObjectIdIterator* IncrementObjectIdIter(std.ObjectIdIterator* f) {
        *(long*)f = *(long*)f + 8L;
        return f;
    }

    internal static unsafe AcDbObjectId* GetObjectIdIterValue(std.ObjectIdIterator* f) {
        return *(AcDbObjectId**)f;
    }

    /// <summary>
    /// Steps over one 8-byte slot in the array of document pointers.
    /// </summary>
    internal static unsafe std.DocumentIterator* IncrementDocIter(std.DocumentIterator* f) {
        *(long*)f = *(long*)f + 8L;
        return f;
    }

    internal static unsafe Vault.Images.DocumentWithImage** GetDocIterValue(std.DocumentIterator* f) {
        return *(Vault.Images.DocumentWithImage***)f;
    }

    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool DocIterEquals(std.DocumentConstIterator* f, std.DocumentConstIterator* _Right) {
        return *(long*)f != *(long*)_Right;
    }

    /// <summary>
    /// Reads the vector's first 8 bytes as its element array and passes the vector itself as the
    /// container base. The result is an iterator at the first element.
    /// </summary>
    internal static unsafe std.DocumentIterator* CopyDocVector(std.DocumentVector* f, std.DocumentIterator* s) {
        InitDocumentVector(s, *(Vault.Images.DocumentWithImage***)f, (std._Container_base0*)f);
        return s;
    }

    internal static unsafe void PushDocument(std.DocumentVector* f, Vault.Images.DocumentWithImage** _Val) {
        PushDocumentCore(f, _Val);
    }

    internal static unsafe void ClearDocuments(std.DocumentVector* f) {
        ClearDocumentsCore(f);
    }

    internal static unsafe std.RasterImagePosition* CopyRasterVector(std.RasterImageVector* f, std.RasterImagePosition* s) {
        InitRasterImageVector(s, *(AcDbRasterImageDef***)f, (std._Container_base0*)f);
        return s;
    }

    internal static unsafe void PushRasterImage(std.RasterImageVector* f, AcDbRasterImageDef** _Val) {
        PushRasterImageCore(f, _Val);
    }

    internal static unsafe void ClearRasterImages(std.RasterImageVector* f) {
        ClearRasterImagesCore(f);
    }

    internal static unsafe std.ObjectIdPosition* CopyObjectIdVector(std.ObjectIdVector* f, std.ObjectIdPosition* s) {
        InitObjectIdVector(s, *(AcDbObjectId**)f, (std._Container_base0*)f);
        return s;
    }

    internal static unsafe void ClearObjectIds(std.ObjectIdVector* f) {
        ClearObjectIdsCore(f);
    }

    internal static unsafe std.UIPolicyValue* GetNodeHeader(std.UIPolicySetIterator* f) {
        // The value sits 28 bytes past the start of the node pointed to by the iterator.
        return (std.UIPolicyValue*)(*(long*)f + 28L);
    }

    /// <summary>
    /// Returns true when both iterators hold the same node address.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool NodeMapEquals(std.UIPolicyMapIterator* f, std.UIPolicyMapIterator* _Right) {
        return *(long*)f == *(long*)_Right;
    }

    /// <summary>
    /// Uses the same 28-byte offset as GetNodeHeader, applied to a map iterator.
    /// </summary>
    internal static unsafe std.UIPolicyValue* GetNodeMapHeader(std.UIPolicyMapIterator* f) {
        return (std.UIPolicyValue*)(*(long*)f + 28L);
    }

    /// <summary>
    /// Moves the stored address back by 1080 bytes. Example: 0x2000 becomes 0x1BC8.
    /// </summary>
    internal static unsafe std.UIPolicyReverseIterator* DecrementNodeIter(std.UIPolicyReverseIterator* f) {
        *(long*)f = *(long*)f - 1080L;
        return f;
    }

    internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray* GetFileAssociationAt(std.FileAssocArrayVector* f, ulong _Pos) {
        // Each element is 24 bytes from the start of the buffer. Example: position 3 is base + 72.
        // No bounds check is done; _Pos must be less than the element count.
        return (Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray*)((long)(_Pos * 24UL) + *(long*)f);
    }

    internal static unsafe void ClearFileAssociations(std.FileAssocArrayVector* f) {
        ClearFileAssociationsCore(f);
    }

    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool FileAssocIterEquals(std.FileAssocIterator* f, std.FileAssocIterator* _Right) {
        return *(long*)f != *(long*)_Right;
    }

    /// <summary>
    /// 1080 bytes per association, the same size ReleaseFileAssoc frees. Example: three steps from
    /// the base move the address 3240 bytes.
    /// </summary>
    internal static unsafe std.FileAssocIterator* IncrementFileAssocIter(std.FileAssocIterator* f) {
        *(long*)f = *(long*)f + 1080L;
        return f;
    }

    internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileAssociation* GetFileAssocIterValue(std.FileAssocIterator* f) {
        return *(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociation**)f;
    }

    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool FileIterEquals(std.FileIterator* f, std.FileIterator* _Right) {
        return *(long*)f != *(long*)_Right;
    }

    /// <summary>
    /// 480 bytes per file record, the element size AllocateFileArray uses. Example: two steps move
    /// the address 960 bytes.
    /// </summary>
    internal static unsafe std.FileIterator* IncrementFileIter(std.FileIterator* f) {
        *(long*)f = *(long*)f + 480L;
        return f;
    }

    internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.File* GetFileIterValue(std.FileIterator* f) {
        return *(Connectivity.Web.Services.Unmanaged.Proxy.File**)f;
    }

    /// <summary>
    /// Zeroes the stored address, so the iterator refers to no element. FileIterEquals against
    /// another zeroed iterator returns false.
    /// </summary>
    internal static unsafe std.FileIterator* ResetFileIter(std.FileIterator* f) {
        *(long*)f = 0L;
        return f;
    }

    internal static unsafe Vault.File_c* GetGtFile(std.ReferenceBlock* f) {
        return GetFileCCore((std.FileCVectorCore*)f);
    }

    /// <summary>
    /// FindUIPolicyNode finds the node for the key, and InitNodeMap then builds the iterator in s
    /// around it with the map as owner. FindUIPolicySet does the same for set iterators.
    /// </summary>
    internal static unsafe std.UIPolicyMapIterator* FindUIPolicyMap(std.UIPolicyMap* f, std.UIPolicyMapIterator* s, Vault.VaultUIPolicyInZeroDoc.UIType* _Keyval) {
        InitNodeMap(s, FindUIPolicyNode(f, _Keyval), (std.UIPolicyMapBase*)f);
        return s;
    }

    internal static unsafe std.UIPolicySetIterator* FindUIPolicySet(std.UIPolicyMap* f, std.UIPolicySetIterator* s, Vault.VaultUIPolicyInZeroDoc.UIType* _Keyval) {
        InitNodeSet(s, FindUIPolicyNode(f, _Keyval), (std.UIPolicyMapBase*)f);
        return s;
    }

    /// <summary>
    /// No key lookup takes place. The iterator starts from the node address stored in the map's
    /// first 8 bytes, and GetUIPolicySet does the same for sets.
    /// </summary>
    internal static unsafe std.UIPolicyMapIterator* GetUIPolicyMap(std.UIPolicyMap* f, std.UIPolicyMapIterator* s) {
        InitNodeMap(s, *(std.UIPolicyNode**)f, (std.UIPolicyMapBase*)f);
        return s;
    }

    internal static unsafe std.UIPolicySetIterator* GetUIPolicySet(std.UIPolicyMap* f, std.UIPolicySetIterator* s) {
        InitNodeSet(s, *(std.UIPolicyNode**)f, (std.UIPolicyMapBase*)f);
        return s;
    }

    internal static unsafe void PushFileC(std.FileCVector* f, Vault.File_c* _Val) {
        PushFileCCore(f, _Val);
    }

    internal static unsafe void AssignOptional(boost.optional_detail.OptionalString* f, std.WideString* val) {
        AssignOptionalCore(f, val);
    }

    internal static unsafe void PushLong(std.LongVector* f, long* _Val) {
        PushLongCore(f, _Val);
    }

    /// <summary>
    /// Copies the vector's first 8 bytes, its element array address, into the iterator.
    /// CopyFileIter below does the same for file vectors.
    /// </summary>
    internal static unsafe std.FilePathIterator* CopyIterFromGw(std.FilePathVector* f, std.FilePathIterator* s) {
        *(long*)s = *(long*)f;
        return s;
    }

    internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.Folder* GetHoFolder(std.FolderIterator* f) {
        return *(Connectivity.Web.Services.Unmanaged.Proxy.Folder**)f;
    }

    internal static unsafe std.FileAssocPosition* CopyFileAssocVector(std.FileAssocVector* f, std.FileAssocPosition* s) {
        InitFileAssociationVector(s, *(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociation**)f, (std._Container_base0*)f);
        return s;
    }

    internal static unsafe std.FileIterator* CopyFileIter(std.FileVector* f, std.FileIterator* s) {
        *(long*)s = *(long*)f;
        return s;
    }

    /// <summary>
    /// Unlike CopyFileIter, this builds a position through InitFileVector, which also receives the
    /// vector as its container base.
    /// </summary>
    internal static unsafe std.FilePosition* CopyFileVector(std.FileVector* f, std.FilePosition* s) {
        InitFileVector(s, *(Connectivity.Web.Services.Unmanaged.Proxy.File**)f, (std._Container_base0*)f);
        return s;
    }

    internal static unsafe void PushFile(std.FileVector* f, Connectivity.Web.Services.Unmanaged.Proxy.File* _Val) {
        PushFileCore(f, _Val);
    }

    /// <summary>
    /// Only the element address is stored, and _Pvector is never read, so the iterator keeps no
    /// link back to its vector. The other Init*Iter methods below follow the same pattern.
    /// </summary>
    internal static unsafe std.RasterImageIterator* InitPtrIter(std.RasterImageIterator* f, AcDbRasterImageDef** _Parg, std._Container_base0* _Pvector) {
        *(AcDbRasterImageDef***)f = _Parg;
        return f;
    }

    internal static unsafe std.ObjectIdIterator* InitObjectIdIter(std.ObjectIdIterator* f, AcDbObjectId* _Parg, std._Container_base0* _Pvector) {
        *(AcDbObjectId**)f = _Parg;
        return f;
    }

    internal static unsafe std.DocumentConstIterator* InitDocIter(std.DocumentConstIterator* f, Vault.Images.DocumentWithImage** _Parg, std._Container_base0* _Pvector) {
        *(Vault.Images.DocumentWithImage***)f = _Parg;
        return f;
    }

    internal static unsafe std.UIPolicyNodeIterator* InitNodeIter(std.UIPolicyNodeIterator* f, std.UIPolicyNode* _Pnode, std.UIPolicyMapBase* _Plist) {
        *(std.UIPolicyNode**)f = _Pnode;
        return f;
    }

    internal static unsafe std.FileAssocIterator* InitFileAssocIter(std.FileAssocIterator* f, Connectivity.Web.Services.Unmanaged.Proxy.FileAssociation* _Parg, std._Container_base0* _Pvector) {
        *(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociation**)f = _Parg;
        return f;
    }

    internal static unsafe std.FileIterator* InitFileIter(std.FileIterator* f, Connectivity.Web.Services.Unmanaged.Proxy.File* _Parg, std._Container_base0* _Pvector) {
        *(Connectivity.Web.Services.Unmanaged.Proxy.File**)f = _Parg;
        return f;
    }

    /// <summary>
    /// Compares the stored addresses of a reverse and an end iterator and returns true when they
    /// differ.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool NodeIterEquals(std.UIPolicyReverseIterator* _Left, std.UIPolicyEndIterator* _Right) {
        return *(long*)_Left != *(long*)_Right;
    }

    /// <summary>
    /// Both facade iterators are cast to const document iterators, and the native equality result
    /// is negated.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool IteratorNotEquals(boost.iterators.DocumentIteratorBase* lhs, boost.iterators.DocumentIteratorBase* rhs) {
        return !ConstIteratorEquals((acap.VaacDocManagerAdapter.const_document_iterator*)lhs, (acap.VaacDocManagerAdapter.const_document_iterator*)rhs);
    }

    internal static unsafe void DestroyIc(UnderlayDefinitionHolder* f) {
        // Only destroyed when the held pointer is non-zero, so an empty holder is a no-op.
        if (*(long*)f != 0L) {
            DestroyUnderlayDefinition(f);
        } // endif
    }

    /// <summary>
    /// This and GetIcDefinitionAlt both read the holder's first 8 bytes and return the same
    /// pointer.
    /// </summary>
    internal static unsafe AcDbUnderlayDefinition* GetIcDefinition(UnderlayDefinitionHolder* f) {
        return *(AcDbUnderlayDefinition**)f;
    }

    internal static unsafe AcDbUnderlayDefinition* GetIcDefinitionAlt(UnderlayDefinitionHolder* f) {
        return *(AcDbUnderlayDefinition**)f;
    }

    /// <summary>
    /// Does nothing. The document pointers in the range are not followed, so the documents they
    /// refer to are not destroyed here. DestroyRasterRange below behaves the same way.
    /// </summary>
    internal static unsafe void DestroyDocumentRange(Vault.Images.DocumentWithImage** _First, Vault.Images.DocumentWithImage** _Last, std.DocumentAllocator* _Al) {
        return;
    }

    internal static unsafe void DestroyRasterRange(AcDbRasterImageDef** _First, AcDbRasterImageDef** _Last, std.RasterImageAllocator* _Al) {
        return;
    }

    internal static unsafe std.UIPolicyNode* AllocateEh(std.UIPolicyNodeAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/40 for 40-byte nodes.
        if (_Count > 461168601842738790UL) {
            ThrowLengthError();
        } // endif

        // Example: 102 nodes need 4080 bytes and use AllocateMemory. 103 need 4120 bytes and go
        // aligned.
        ulong s = _Count * 40UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (std.UIPolicyNode*)t;
    }

    internal static unsafe Vault.Images.DocumentWithImage** AllocateDocumentPointers(std.DocumentAllocator* f, ulong _Count) {
        // Pointer-sized elements: the limit is (2^64−1)/8, and 512 pointers reach the 4096-byte
        // threshold.
        if (_Count > 2305843009213693951UL) {
            ThrowLengthError();
        } // endif

        ulong s = _Count * 8UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (Vault.Images.DocumentWithImage**)t;
    }

    internal static unsafe AcDbRasterImageDef** AllocateRasterPointers(std.RasterImageAllocator* f, ulong _Count) {
        if (_Count > 2305843009213693951UL) {
            ThrowLengthError();
        } // endif

        ulong s = _Count * 8UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (AcDbRasterImageDef**)t;
    }

    internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.File* AllocateFileArray(std.FileAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/480 for 480-byte file records. The same 480-byte stride is used by
        // IncrementFileIter.
        if (_Count > 38430716820228232UL) {
            ThrowLengthError();
        } // endif

        // Example: 8 records need 3840 bytes and use AllocateMemory. 9 need 4320 bytes and go
        // aligned.
        ulong s = _Count * 480UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (Connectivity.Web.Services.Unmanaged.Proxy.File*)t;
    }

    internal static unsafe AcDbObjectId* AllocateObjectIds(std.ObjectIdAllocator* f, ulong _Count) {
        // Each object id takes 8 bytes, so this uses the same limit and threshold as the pointer
        // allocators.
        if (_Count > 2305843009213693951UL) {
            ThrowLengthError();
        } // endif

        ulong s = _Count * 8UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (AcDbObjectId*)t;
    }

    internal static unsafe void DestroyIj(std.TempHolder* f) {
        DestroyIl((std.TempHolderCore*)f);
    }

    /// <summary>
    /// Overload without a class argument. A caller that needs the class check calls the
    /// five-argument extern directly.
    /// </summary>
    internal static unsafe Acad.ErrorStatus acdbOpenObject(AcDbObject** pObj, AcDbObjectId id, AcDb.OpenMode mode, [ MarshalAs(UnmanagedType.U1) ] bool openErased) {
        // Passes null for the class filter, so no class check is made on open.
        return acdbOpenObject(pObj, id, mode, openErased, null);
    }

    internal static unsafe void RegisterAtExitCfx() {
        _atexit_m((delegate*<void>)(&AtExitCleanupCfx));
    }

    internal static void ClearWorkingFolder() {
        // Null clears the working folder held by the add-in entry point.
        Autodesk.DataManagement.Addin.Vault.Entry.WorkingFolder = null;
    }

    internal static unsafe Vault.WorkingFolderMgr* ReturnWorkingFolderMgr(Vault.WorkingFolderMgr* f) {
        return f;
    }

    internal static unsafe void SetWorkingFolder(Vault.WorkingFolderMgr* f, std.WideString* newWorkingFolder) {
        // Any failure is passed to Rethrow instead of being swallowed, so the caller still sees
        // why the folder was not set.
        try {
            // ToManagedString converts the native wide string before the property is set. A
            // failure in either the conversion or the setter reaches the catch.
            Autodesk.DataManagement.Addin.Vault.Entry.WorkingFolder = ToManagedString(newWorkingFolder);
        } catch (System.Exception ex) {
            ManagedUtil.Exception.Rethrow(ex);
        }
    }

    /// <summary>
    /// Returns true when the two iterators' stored addresses differ.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool IyEquals(std.CompWritebackIterator* f, std.CompWritebackIterator* _Right) {
        return *(long*)f != *(long*)_Right;
    }

    internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp* GetIyCompWriteback(std.CompWritebackIterator* f) {
        return *(Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp**)f;
    }

    /// <summary>
    /// Copies the list's first 8 bytes into the position s and returns s.
    /// </summary>
    internal static unsafe std.CompWritebackPosition* CopyIxToIz(std.CompWritebackList* f, std.CompWritebackPosition* s) {
        *(long*)s = *(long*)f;
        return s;
    }

    internal static unsafe void DestroyIx(std.CompWritebackList* f) {
        DestroyCompWritebackList(f);
    }

    internal static unsafe std.CompWritebackSet* AssignIv(std.CompWritebackSet* f, std.CompWritebackSet* _Right) {
        // The self-check prevents clearing the source before it is copied.
        if (f != _Right) {
            ClearCompWritebackSet((std.CompWritebackSetCore*)f);
            std.CompWritebackSetCore._Copy_tag tag = default;
            CopyCompWritebackSet((std.CompWritebackSetCore*)f, (std.CompWritebackSetCore*)_Right, tag);
        } // endif

        return f;
    }

    internal static unsafe void PushAcadCompWriteback(std.AcadCompWritebackVector* f, PropertyWriteback.AcadCompWritebackProp* _Val) {
        PushAcadCompWritebackCore(f, _Val);
    }

    /// <summary>
    /// Reinterprets the same address. No conversion or check takes place.
    /// </summary>
    internal static unsafe std.CompWritebackNodeAllocator* CastToJd(std.CompWritebackSetCore* f) {
        return (std.CompWritebackNodeAllocator*)f;
    }

    internal static unsafe std.CompWritebackNode* AllocateJc(std.CompWritebackNodeAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/136 for 136-byte nodes.
        if (_Count > 135637824071393761UL) {
            ThrowLengthError();
        } // endif

        // Example: 30 nodes need 4080 bytes and use AllocateMemory. 31 need 4216 bytes and go
        // aligned.
        ulong s = _Count * 136UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (std.CompWritebackNode*)t;
    }

    internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp* AllocateCompWritebacks(std.CompWritebackAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/160 for 160-byte entries.
        if (_Count > 115292150460684697UL) {
            ThrowLengthError();
        } // endif

        // Example: 25 entries need 4000 bytes and use AllocateMemory. 26 need 4160 bytes and go
        // aligned.
        ulong s = _Count * 160UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (Connectivity.Web.Services.Unmanaged.Proxy.CompWritebackProp*)t;
    }

    internal static unsafe void DestroyJm(std.ResolveFileList* f) {
        DestroyResolveFileListCore((std.ResolveFileListCore*)f);
    }

    /// <summary>
    /// f is cast to both the node list and its allocator, the same shared-address pattern DestroyFa
    /// uses.
    /// </summary>
    internal static unsafe void DestroyCr(std.ResolveResultList* f) {
        DestroyResolveNodes((std.ResolveNodeList*)f, (std.ResolveNodeAllocator*)f);
    }

    internal static unsafe void DestroyJv(std.ResolveMap* f) {
        DestroyResolveMapTree((std.ResolveMapTree*)f, (std.ResolveMapNodeAllocator*)f);
    }

    internal static unsafe void DestroyJw(std.ResolveList* f) {
        DestroyResolveListCore((std.ResolveListCore*)f, (std.ResolveListNodeAllocator*)f);
    }

    internal static unsafe Request.Resolve* CreateResolveRequest(Request.Resolve* f) {
        // 104 bytes is the size of the implementation object. DestroyResolveRequest frees the same
        // size.
        Request.ResolveImpl* mem = (Request.ResolveImpl*)AllocateMemory(104UL);
        // constructed turns true only after ConstructResolveImpl returns. The finally block uses
        // it to tell a normal exit from one caused by an exception.
        bool constructed = false;
        Request.ResolveImpl* tmp;
        try {
            // If the allocation returned null, the request holds null and no constructor runs.
            if (mem != null) {
                tmp = ConstructResolveImpl(mem);
            } else {
                tmp = null;
            }
            constructed = true;
        } finally {
            // If construction throws, the raw block is freed and the exception keeps propagating.
            // After constructed is set, the block belongs to f.
            if (!constructed) {
                delete(mem, 104UL);
            }
        }

        *(Request.ResolveImpl**)f = tmp;
        return f;
    }

    /// <summary>
    /// DisposeResolveImpl runs before delete frees the 104 bytes. The stored pointer is then
    /// cleared, so a second call finds null and does nothing.
    /// </summary>
    internal static unsafe void DestroyResolveRequest(Request.Resolve* f) {
        Request.ResolveImpl* tmp = *(Request.ResolveImpl**)f;
        if (tmp != null) {
            DisposeResolveImpl(tmp);
            delete(tmp, 104UL);
        } // endif

        *(Request.ResolveImpl**)f = null;
    }

    internal static unsafe void AddResolveFile(Request.Resolve* f, Request.Resolve.FileInfo* resolveCandidate) {
        // All of these forwarders dereference the stored implementation pointer. They require that
        // CreateResolveRequest succeeded and that Destroy has not been called.
        ResolveLocalFile(*(Request.ResolveImpl**)f, resolveCandidate);
    }

    internal static unsafe void SetResolveCandidates(Request.Resolve* f, std.FileInfoVector* resolveCandidates) {
        ResolveLocalFiles(*(Request.ResolveImpl**)f, resolveCandidates);
    }

    internal static unsafe void SetChildrenFiles(Request.Resolve* f, std.FileInfoVector* childrenFiles) {
        ResolveChildrenFiles(*(Request.ResolveImpl**)f, childrenFiles);
    }

    internal static unsafe void SetDownloadFiles(Request.Resolve* f, std.DownloadFileList* downloadFiles) {
        DownloadFiles(*(Request.ResolveImpl**)f, downloadFiles);
    }

    internal static unsafe std.FileInfoVector* GetResolveCandidates(Request.Resolve* f) {
        return GetReferences(*(Request.ResolveImpl**)f);
    }

    internal static unsafe std.FileInfoVector* GetChildrenFiles(Request.Resolve* f) {
        return GetChildren(*(Request.ResolveImpl**)f);
    }

    /// <summary>
    /// True whenever FileExists reports the path. Unlike IsPathFile, it does not check for a
    /// directory.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool IsPathValid(std.WideString* path) {
        return FileExists(path);
    }

    /// <summary>
    /// The directory check runs first, and because &amp;&amp; stops early, FileExists runs only
    /// when the path is not a directory.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool IsPathFile(std.WideString* path) {
        return !DirectoryExists(path) && FileExists(path);
    }

    /// <summary>
    /// Checks only that the string is not empty. It does not touch the file system.
    /// </summary>
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static unsafe bool IsFullPathValid(std.WideString* fullPath) {
        return IsStringNotEmpty(fullPath);
    }

    internal static Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection GetVDFConn() {
        // Returns a connection only if one exists and is still connected. Callers must handle
        // null.
        if (Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection != null &&
            Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.IsConnected) {
            return Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.Connection;
        }

        return null;
    }

    internal static unsafe void DestroyKc(std.FolderMap* f) {
        DestroyFolderMapTree((std.FolderMapTree*)f, (std.FolderMapNodeAllocator*)f);
    }

    internal static unsafe void DestroyKe(std.ServiceList* f) {
        DestroyServiceList(f);
    }

    internal static unsafe void AssignFileAssocArray(std.FileAssocArrayVector* f, Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray* s) {
        AssignFileAssocArrayCore(f, s);
    }

    internal static unsafe void DestroyJu(std.FileInfoVector* f) {
        DestroyFileInfoVector(f);
    }

    internal static unsafe void DestroyEl(std.ResolvedFileList* f) {
        DestroyResolvedFileListCore((std.ResolvedFileListCore*)f);
    }

    /// <summary>
    /// Stores only the node address. The list argument is never read; InitKzNode below does the
    /// same for map nodes.
    /// </summary>
    internal static unsafe std.ResolveListIterator* InitJqNode(std.ResolveListIterator* f, std.ResolveListNode* _Pnode, std.ResolveListCore* _Plist) {
        *(std.ResolveListNode**)f = _Pnode;
        return f;
    }

    internal static unsafe std.FileAssocArrayPosition* InitFileAssocArray(std.FileAssocArrayPosition* f, Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray* _Parg, std._Container_base0* _Pvector) {
        *(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray**)f = _Parg;
        return f;
    }

    internal static unsafe std.ResolveMapIterator* InitKzNode(std.ResolveMapIterator* f, std.ResolveMapNode* _Pnode, std.ResolveMapTree* _Plist) {
        *(std.ResolveMapNode**)f = _Pnode;
        return f;
    }

    internal static unsafe std.FileInfoPosition* InitFileInfoVector(std.FileInfoPosition* f, Request.Resolve.FileInfo* _Parg, std._Container_base0* _Pvector) {
        *(Request.Resolve.FileInfo**)f = _Parg;
        return f;
    }

    internal static unsafe std.ResolveNodeAllocator* CastToCz(std.ResolveNodeContainer* f) {
        return (std.ResolveNodeAllocator*)f;
    }

    internal static unsafe std.ResolveNodeContainer* AssignCu(std.ResolveNodeContainer* f, std.ResolveNodeContainer* _Right) {
        // The self-check prevents clearing the source before it is copied.
        if (f != _Right) {
            ClearResolveNodeContainer(f);
            std.ResolveNodeContainer._Copy_tag tag = default;
            CopyResolveNodeContainer(f, _Right, tag);
        } // endif

        return f;
    }

    /// <summary>
    /// Writes the head node address from GetResolveMapHead into the first 8 bytes of f, with f also
    /// serving as its own allocator.
    /// </summary>
    internal static unsafe void InitKp(std.ResolveMapHead* f) {
        *(long*)f = GetResolveMapHead((std.ResolveMapNodeAllocator*)f);
    }

    internal static unsafe std.ResolveListNode* AllocateKs(std.ResolveListNodeAllocator* f, ulong _Count) {
        if (_Count > 288230376151711743UL) {
            ThrowLengthError();
        } // endif

        // Example: 63 nodes need 4032 bytes and use AllocateMemory. 64 need exactly 4096 bytes and
        // go aligned.
        ulong s = _Count * 64UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (std.ResolveListNode*)t;
    }

    internal static unsafe std.ResolveMapNode* AllocateKu(std.ResolveMapNodeAllocator* f, ulong _Count) {
        if (_Count > 256204778801521550UL) {
            ThrowLengthError();
        } // endif

        // Example: 56 nodes need 4032 bytes and use AllocateMemory. 57 need 4104 bytes and go
        // aligned.
        ulong s = _Count * 72UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (std.ResolveMapNode*)t;
    }

    internal static unsafe void DestroyDe(std.PendingList* f) {
        DestroyPendingListCore((std.PendingListCore*)f);
    }

    /// <summary>
    /// f is returned in both cases. When bit 0 is set, that address has already been freed and must
    /// not be used.
    /// </summary>
    internal static unsafe void* ReleaseFileAssocArray(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray* f, uint A_0) {
        DestroyFileAssociationArray(f);
        // Bit 0 of A_0 controls whether the memory itself is freed as well as the contents
        // destroyed. Without it, only the destructor runs; this is used for objects the caller
        // keeps or that live inside an array.
        if ((A_0 & 0x1u) != 0x0u) {
            // 24 bytes, the same element size used by GetFileAssociationAt.
            delete(f, 24UL);
        } // endif

        return f;
    }

    internal static unsafe void* ReleaseFileAssoc(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociation* f, uint A_0) {
        DestroyFileAssociation(f);
        // Example: A_0 = 1 or 3 frees the 1080 bytes. A_0 = 0 or 2 runs only the teardown, because
        // bit 0 is clear.
        if ((A_0 & 0x1u) != 0x0u) {
            // 1080 bytes, the same element size used by the association iterator.
            delete(f, 1080UL);
        } // endif

        return f;
    }

    internal static unsafe std.FolderMapNode* AllocateKq(std.FolderMapNodeAllocator* f, ulong _Count) {
        if (_Count > 288230376151711743UL) {
            ThrowLengthError();
        } // endif

        // Example: 63 nodes need 4032 bytes and use AllocateMemory. 64 reach 4096 bytes and go
        // aligned.
        ulong s = _Count * 64UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (std.FolderMapNode*)t;
    }

    internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray* AllocateFileAssocArrays(std.FileAssocArrayAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/24 for 24-byte arrays. The same 24-byte stride is used by
        // GetFileAssociationAt.
        if (_Count > 768614336404564650UL) {
            ThrowLengthError();
        } // endif

        ulong s = _Count * 24UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (Connectivity.Web.Services.Unmanaged.Proxy.FileAssociationArray*)t;
    }

    internal static unsafe Request.Resolve.FileInfo* AllocateFileInfos(std.FileInfoAllocator* f, ulong _Count) {
        // Limit is (2^64−1)/56 for 56-byte entries.
        if (_Count > 329406144173384850UL) {
            ThrowLengthError();
        } // endif

        // Example: 73 entries need 4088 bytes and use AllocateMemory. 74 need 4144 bytes and go
        // aligned.
        ulong s = _Count * 56UL;
        void* t;
        if (s >= 4096UL) {
            t = AllocateAligned(s);
        } else {
            if (s != 0UL) {
                t = AllocateMemory(s);
            } else {
                t = null;
            }
        }

        return (Request.Resolve.FileInfo*)t;
    }

    internal static unsafe void DestroyLo(std.OpenDocList* f) {
        DestroyOpenDocListCore((std.OpenDocListCore*)f);
    }

    internal static unsafe void DestroyLx(std.ObjectList* f) {
        DestroyObjectListCore((std.ObjectListCore*)f);
    }

    internal static unsafe void DestroyLy(std.ImageList* f) {
        DestroyImageListCore((std.ImageListCore*)f);
    }

    /// <summary>
    /// The GCHandle is boxed as a System.ValueType, so callers receive the handle itself, not the
    /// object it refers to.
    /// </summary>
    [ SecurityCritical, DebuggerStepThrough ]
    internal static unsafe System.ValueType GetManagedValue() {
        // Returns null when no handle has been stored.
        return (ManagedHandle != null) ? (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(ManagedHandle)) : null;
    }

    [ DebuggerStepThrough, SecurityCritical ]
    internal static unsafe void SetManagedValue(object value) {
        // The old handle pointer is cleared before the new value is stored, so GetManagedValue
        // never returns the previous handle.
        ManagedHandle = null;
        StoreManagedValue(value);
    }

    /// <summary>
    /// Reads through LoadManagedValue, not through ManagedHandle. The scope and monitor helpers
    /// rely on this check to decide whether a lock object exists.
    /// </summary>
    [ SecurityCritical, DebuggerStepThrough ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static bool HasManagedValue() {
        return LoadManagedValue() != null;
    }

    [ DebuggerStepThrough, SecurityCritical ]
    internal static void EnterManagedScope() {
        // The first entry creates the managed lock object and resets the depth. Nested entries
        // only raise InitDepth.
        if (!HasManagedValue()) {
            SetManagedValue(new System.Object());
            InitDepth = 0;
        } // endif

        ++InitDepth;
    }

    [ DebuggerStepThrough, SecurityCritical ]
    internal static void ExitManagedScope() {
        // The lock object is released only when the outermost scope exits. Every EnterManagedScope
        // must be paired with exactly one ExitManagedScope.
        if (--InitDepth == 0) {
            ReleaseManagedValue();
        } // endif
    }

    /// <summary>
    /// Locks on the object from LoadManagedValue. Monitor.Enter throws ArgumentNullException for a
    /// null object, so TryEnterMonitor checks HasManagedValue first.
    /// </summary>
    [ DebuggerStepThrough, SecurityCritical ]
    internal static void EnterMonitor() {
        System.Threading.Monitor.Enter(LoadManagedValue());
    }

    /// <summary>
    /// Must run on the thread that entered the monitor; otherwise Monitor.Exit throws
    /// SynchronizationLockException.
    /// </summary>
    [ DebuggerStepThrough, SecurityCritical ]
    internal static void ExitMonitor() {
        System.Threading.Monitor.Exit(LoadManagedValue());
    }

    [ DebuggerStepThrough, SecurityCritical ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static bool TryEnterMonitor() {
        // Enters the monitor only if a lock object exists. The return value tells the caller
        // whether TryExitMonitor must be paired with this call.
        bool lockTaken = false;
        if (HasManagedValue()) {
            EnterMonitor();
            lockTaken = true;
        } // endif

        return lockTaken;
    }

    /// <summary>
    /// Exits only when a lock object exists, and returns whether Exit ran. It is the partner of
    /// TryEnterMonitor.
    /// </summary>
    [ DebuggerStepThrough, SecurityCritical ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static bool TryExitMonitor() {
        bool lockTaken = false;
        if (HasManagedValue()) {
            ExitMonitor();
            lockTaken = true;
        } // endif

        return lockTaken;
    }

    /// <summary>
    /// Raises the scope depth first, then reports whether a lock object is present. _initatexit_m
    /// and _initatexit_app_domain set up their lists only when this returns true.
    /// </summary>
    [ DebuggerStepThrough, SecurityCritical ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static bool EnterAndCheck() {
        EnterManagedScope();
        return HasManagedValue();
    }

    [ DebuggerStepThrough, SecurityCritical ]
    internal static void LeaveManagedScope() {
        ExitManagedScope();
    }

    [ DebuggerStepThrough, SecurityCritical ]
    internal static unsafe int _initatexit_m() {
        // success is the constant true, so the test below asks only whether EnterAndCheck returned
        // true.
        bool success = true;
        int rval = 0;
        // When EnterAndCheck fails, nothing is allocated and 0 is returned, so the caller can tell
        // the list was not set up.
        if (EnterAndCheck() == success) {
            // 256 bytes holds 32 eight-byte function pointers, which matches AtExitListSize = 32.
            // Begin and End start equal, meaning the list is empty.
            System.IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            // Stored encoded with EncodePointer. Readers must call DecodePointer before
            // dereferencing.
            AtExitBegin = (delegate*<void>*)EncodePointer(ptr.ToPointer());
            AtExitEnd = AtExitBegin;
            AtExitListSize = 32UL; // 32 == 0x0000000000000020
            rval = 1;
        } // endif

        return rval;
    }

    [ DebuggerStepThrough, SecurityCritical ]
    internal static unsafe int _initatexit_app_domain() {
        bool success = true;
        if (EnterAndCheck() == success) {
            // Same layout as _initatexit_m: 32 slots of 8 bytes in 256 bytes, stored encoded,
            // starting empty.
            System.IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(ptr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32UL;
        } // endif

        // Returns 1 whether or not the list was allocated, unlike _initatexit_m.
        return 1;
    }

    /// <summary>
    /// Both exceptions travel in the new exception, so the first failure is kept when cleanup fails
    /// as well. ReleaseOnFailure passes null as the nested exception when the cleanup failure is
    /// not a System.Exception.
    /// </summary>
    internal static void ThrowNestedLoadError(System.Exception innerException, System.Exception nestedException) {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception " +
            "that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadError(string errorMessage) {
        throw new b.ModuleLoadException(errorMessage);
    }

    /// <summary>
    /// Keeps the original failure as the inner exception. LoadModuleSafely always reaches this call
    /// on a failed load.
    /// </summary>
    internal static void ThrowModuleLoadErrorInner(string errorMessage, System.Exception innerException) {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// RegisterUnloadEvents passes OnProcessExit here, so the uninitializer is what later starts
    /// module teardown.
    /// </summary>
    internal static void RegisterUninitializer(System.EventHandler handler) {
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static bool __scrt_is_safe_for_managed_code() {
        // Reasons 0 and 1 are treated as unsafe for managed code. Every other value, including
        // ones not listed, is reported as safe.
        switch (__scrt_native_dllmain_reason) {
        case 0:
        case 1:
            return false;
        }
        return true;
    }

    [ SecuritySafeCritical ]
    internal static unsafe int KeepAliveCookie(void* cookie) {
        // The cookie is ignored; the call always returns 0.
        System.GC.KeepAlive(System.Int32.MaxValue);
        return 0;
    }

    [ SecuritySafeCritical ]
    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static bool ShouldRunUnload() {
        // Unload runs if either side still has work to undo: the managed domain is initialized and
        // idle, or the native CRT is initialized, idle, and already back in the uninitialized
        // startup state.
        return (IsDomainInitialized() && !AppDomainBusy) || (IsNativeInitialized() && !NativeBusy && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
    }

    [ return: MarshalAs(UnmanagedType.U1) ]
    internal static bool IsStartupComplete() {
        return StartupComplete;
    }

    internal static void ResetExitRegistered() {
        // Resetting these lets OnProcessExit and the progress checks run again on a later load.
        ExitRegistered = 0;
    }

    internal static void ResetExitHandlerRan() {
        ExitHandlerRan = 0;
    }

    internal static void ResetUnloading() {
        IsUnloading = false;
    }

    /// <summary>
    /// Each Reset method sets one static field back to its start value. None of them takes a lock.
    /// </summary>
    internal static void ResetUnloadProgress() {
        UnloadProgress = b.Progress.NotStarted;
    }

    internal static void ResetInitProgress() {
        InitProgress = b.Progress.NotStarted;
    }

    internal static void ResetLoadProgress() {
        LoadProgress = b.Progress.NotStarted;
    }

    internal static void ResetExitProgress() {
        ExitProgress = b.Progress.NotStarted;
    }

    [ SecuritySafeCritical ]
    internal static unsafe void InitDefaultAppDomain(b.LanguageSupport* f) {
        // The message is set before the step it describes. If InitializeDefaultDomain throws, the
        // load error names this stage.
        SetModuleError((MailboxHandle*)f, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
    }

    [ DebuggerStepThrough, SecurityCritical ]
    internal static unsafe void RegisterUnloadEvents(b.LanguageSupport* f) {
        // Same pattern: if registering OnProcessExit fails, the reported error names the
        // unload-event stage.
        SetModuleError((MailboxHandle*)f, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUninitializer(new System.EventHandler(OnProcessExit));
    }

    /// <summary>
    /// OnProcessExit and ReleaseOnFailure both call this after they lower ModuleCount and before
    /// any module teardown.
    /// </summary>
    [ SecurityCritical ]
    internal static void RunAppExitCallback() {
        _app_exit_callback();
    }

    [ SecurityCritical ]
    internal static unsafe int RunExitCallback(void* cookie) {
        // Order matters here. The managed exit callback runs first; _cexit runs only if the native
        // CRT was initialized, and after it the startup state is reset so it is not torn down a
        // second time.
        _exit_callback();
        // Clearing the busy flags lets ShouldRunUnload report true again for the managed and
        // native sides.
        AppDomainBusy = false;
        if (NativeCrtInitialized) {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            NativeCrtInitialized = false;
        } // endif

        NativeBusy = false;
        return 0;
    }

    /// <summary>
    /// Both arguments are never read. The signature matches EventHandler so that
    /// RegisterUnloadEvents can hand this method to RegisterUninitializer.
    /// </summary>
    [ SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), PrePrepareMethod ]
    internal static void OnProcessExit(object A_0, System.EventArgs A_1) {
        // The exchange on ExitHandlerRan lets only the first caller through, so the exit callback
        // and module teardown run at most once, even if the uninitializer fires more than once or
        // on several threads.
        if (ExitRegistered != 0 && System.Threading.Interlocked.Exchange(ref ExitHandlerRan, 1) == 0) {
            // Decrement runs before the callback. Only the caller that brings ModuleCount to zero
            // tears the module down; an earlier caller runs only its own exit callback.
            bool wasLastModule = System.Threading.Interlocked.Decrement(ref ModuleCount) == 0;
            RunAppExitCallback();
            if (wasLastModule) {
                UninitializeModule();
            } // endif
        } // endif
    }

    [ DebuggerStepThrough, SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success) ]
    internal static unsafe void ReleaseOnFailure(b.LanguageSupport* f, System.Exception innerException) {
        try {
            // Undoes the increment from LoadModuleSafely after a failed load, following the same
            // order as OnProcessExit: decrement, app exit callback, then teardown if this was the
            // last module.
            bool wasLastModule = System.Threading.Interlocked.Decrement(ref ModuleCount) == 0;
            RunAppExitCallback();
            if (wasLastModule) {
                UninitializeModule();
            } // endif
        } catch (System.Exception ex) {
            // A failure during rollback is reported together with the original load failure
            // instead of replacing it.
            ThrowNestedLoadError(innerException, ex);
        } catch {
            ThrowNestedLoadError(innerException, null);
        }
    }

    /// <summary>
    /// Must be paired with FreeHandleForModule. SetModuleError and GetModuleError work only between
    /// the two calls.
    /// </summary>
    [ SecurityCritical ]
    internal static unsafe b.LanguageSupport* AllocateHandleForModule(b.LanguageSupport* f) {
        AllocModuleHandle((MailboxHandle*)f);
        return f;
    }

    [ SecurityCritical ]
    internal static unsafe void FreeHandleForModule(b.LanguageSupport* f) {
        FreeModuleHandle((MailboxHandle*)f);
    }

    [ DebuggerStepThrough, SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success) ]
    internal static unsafe void LoadModuleSafely(b.LanguageSupport* f) {
        bool incrementedModuleCount = false;
        // The increment sits in an empty try with a finally. A finally in a constrained region
        // cannot be cut off by a thread abort, so ModuleCount and incrementedModuleCount always
        // change together.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
            // The message is stored before any work starts. If InitializeModule throws, the catch
            // below reports this text unless a later step has replaced it with a more specific
            // one.
            SetModuleError((MailboxHandle*)f, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try {
            } finally {
                System.Threading.Interlocked.Increment(ref ModuleCount);
                incrementedModuleCount = true;
            }
            // Runs after the increment, so a failure here is matched by the decrement in
            // ReleaseOnFailure.
            InitializeModule(f);
        } catch (System.Exception ex) {
            // Only roll back the count if it was actually raised. Otherwise a failure before the
            // increment would decrement a count this load never added to.
            if (incrementedModuleCount) {
                ReleaseOnFailure(f, ex);
            } // endif

            // Always throws. The message comes from the module handle, so it names the last load
            // stage reached.
            ThrowModuleLoadErrorInner(GetModuleError((MailboxHandle*)f), ex);
        } catch {
            if (incrementedModuleCount) {
                ReleaseOnFailure(f, null);
            } // endif

            ThrowModuleLoadErrorInner(GetModuleError((MailboxHandle*)f), null);
        }
    }

    [ SecuritySafeCritical ]
    internal static unsafe string GetModuleError(MailboxHandle* f) {
        // The handle points to a normal GCHandle created by AllocModuleHandle. Its Target is the
        // last message passed to SetModuleError, or null if none was set.
        return (string)System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)f)).Target;
    }

    [ DebuggerStepThrough, SecurityCritical ]
    internal static unsafe MailboxHandle* SetModuleError(MailboxHandle* f, string t) {
        // Requires a handle from AllocModuleHandle that has not yet been passed to
        // FreeModuleHandle. Only the Target changes; the handle value stays the same.
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)f));
        handle.Target = t;
        return f;
    }

    [ DebuggerStepThrough, SecurityCritical ]
    internal static unsafe void FreeModuleHandle(MailboxHandle* f) {
        // After Free the stored value is zeroed, so later code sees no handle. Calling
        // GetModuleError or SetModuleError after this is not valid.
        System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)f)).Free();
        *(long*)f = 0L;
    }

    [ SecuritySafeCritical, DebuggerStepThrough ]
    internal static unsafe MailboxHandle* AllocModuleHandle(MailboxHandle* f) {
        // Allocated with a null target; SetModuleError fills in the message later. The handle must
        // be released with FreeModuleHandle, or the slot is never freed.
        System.IntPtr ptr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(void**)f = ptr.ToPointer();
        return f;
    }

    /// <summary>
    /// Taken from the type b.ThisModule, so this is the handle of the module that holds that type.
    /// </summary>
    [ DebuggerStepThrough ]
    internal static System.ModuleHandle GetThisModuleHandle() {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Example of the flow: the pointer value is cast to an int token, resolved to a method handle
    /// in this module, and that method's native entry address is returned as a function pointer.
    /// </summary>
    [ DebuggerStepThrough, SecurityCritical ]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken) {
        // The function pointer actually holds a metadata method token. It is resolved against this
        // module's handle, so the token must belong to this assembly.
        return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer().ToPointer();
    }
}
