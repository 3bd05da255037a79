using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Diagnostics;
using System.Threading;

using b;

using boost;

using ATL;

internal partial class Module1
{
    /// <summary>
    /// DomainUnload atomically swaps this from 0 to 1, and only the caller that sees the old value
    /// 0 does the unload work, so duplicate unload events are ignored; ResetUninitialized puts it
    /// back to 0. FixedAddressValueType keeps each static in this block at one address for its
    /// whole lifetime.
    /// </summary>
    [FixedAddressValueType]
    internal static int uninitialized;

    /// <summary>
    /// Progress marker that ResetNativeProgress returns to NotStarted; the other Progress fields
    /// below follow the same pattern through their own Reset methods.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress initNativeProgress;

    /// <summary>
    /// Reset to NotStarted by ResetVtablesProgress.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress initVtablesProgress;

    /// <summary>
    /// DomainUnload does nothing while this is 0, so unload work can only happen after it has been
    /// set nonzero; ResetInitialized clears it.
    /// </summary>
    [FixedAddressValueType]
    internal static int initialized;

    /// <summary>
    /// Cleared by ResetDomainEntered.
    /// </summary>
    [FixedAddressValueType]
    internal static bool domainEntered;

    /// <summary>
    /// Reset to NotStarted by ResetProcessProgress.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress initProcessProgress;

    /// <summary>
    /// Reset to NotStarted by ResetAppDomainProgress.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress initAppDomainProgress;

    /// <summary>
    /// End of the filled part of the per-appdomain exit list; _initatexit_app_domain sets it equal
    /// to the begin pointer, so the list starts empty. It holds an EncodePointer result and must go
    /// through DecodePointer before it can be dereferenced.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value for the lock object; GetLockHandle turns a non-null value back into a
    /// GCHandle, and SetLockObject nulls it before handing a new object to qe.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* lockHandle;

    /// <summary>
    /// Count of outstanding lock references; restarted at 0 whenever a new lock object is created,
    /// raised by AddLockReference and lowered by ReleaseLockReference, which calls qg when it
    /// reaches 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockRefCount;

    /// <summary>
    /// Capacity of the per-appdomain exit list in entries: 32, which is the 256-byte block divided
    /// by 8-byte function pointers.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    /// <summary>
    /// Start of the 256-byte unmanaged block for the per-appdomain exit list, stored in
    /// EncodePointer form.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Windows kernel32 routine that reverses EncodePointer; the exit-list pointers in this class
    /// are kept encoded and must pass through here before use. The reliability contract allows
    /// calling it inside constrained execution regions.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* DecodePointer(void* _Ptr);

    /// <summary>
    /// Obscures a pointer with a per-process value; the result is not a usable address until
    /// decoded. Both exit-list initializers store their blocks only in this form.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public unsafe static extern void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Class-hierarchy test between two runtime class descriptors. Every import with SetLastError =
    /// true lets Marshal.GetLastWin32Error read the native error afterwards, and the U1 marshalling
    /// here, as on the other bool results and flags below, means a one-byte bool crosses the
    /// boundary.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsDerivedFrom(AcRxClass* p0, AcRxClass* p1);

    /// <summary>
    /// Takes no input and returns a class descriptor; EntityRxClassDesc and ObjectRxClassDesc below
    /// share this shape and the AcRxClass* type that IsDerivedFrom and GetObjectClass work with.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcRxClass* RxClassDesc();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void CopySimpleString(aq* p0, aq* p1);

    /// <summary>
    /// Reads an ATL string manager interface out of an aa, the same interface type the
    /// manager-taking ConstructString overload below accepts and AfxGetStringManager returns.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern IAtlStringMgr* GetStringManager(aa* p0);

    /// <summary>
    /// ConstructString overloads all take the target first; the overload is chosen by the second
    /// argument's pointer type: a string manager here, then char*, aa*, sbyte* or nothing.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aa* ConstructString(aa* p0, IAtlStringMgr* p1);

    /// <summary>
    /// Each char* buffer is followed by its own int length, in the order buffer, length, buffer,
    /// length.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void Concatenate(aq* p0, char* p1, int p2, char* p3, int p4);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aa* ConstructString(aa* p0, char* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsWriteEnabled(AcDbObject* p0);

    /// <summary>
    /// The bool* and int* arguments are locations the native side can write through, unlike the
    /// final by-value flag, which is marshalled as a single byte.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus accessAcDbObjectForWrite(AcDbObject* p0, bool* p1, bool* p2, int* p3, [MarshalAs(UnmanagedType.U1)] bool p4);

    /// <summary>
    /// Returns an ErrorStatus value rather than throwing, so the result has to be checked by the
    /// caller.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus UpgradeOpen(AcDbObject* p0);

    /// <summary>
    /// Takes an object-id location of the same type it returns, alongside the object whose id is
    /// wanted.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcDbObjectId* GetObjectId(AcDbObject* p0, AcDbObjectId* p1);

    /// <summary>
    /// Takes an ErrorStatus, two one-byte bool flags and an int, the same kinds of values
    /// accessAcDbObjectForWrite deals in.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus revertAcDbObjectFromWrite(AcDbObject* p0, Acad.ErrorStatus p1, [MarshalAs(UnmanagedType.U1)] bool p2, [MarshalAs(UnmanagedType.U1)] bool p3, int p4);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcRxClass* EntityRxClassDesc();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcRxClass* ObjectRxClassDesc();

    /// <summary>
    /// Looks up a class descriptor from an object id passed by pointer; FixReferenceForObject below
    /// takes its id by value instead.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcRxClass* GetObjectClass(AcDbObjectId* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aa* AssignString(aa* p0, char* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aa* ConstructString(aa* p0, aa* p1);

    /// <summary>
    /// Takes a narrow sbyte text, unlike most text inputs here, which are wide char* buffers;
    /// ThrowOutOfRange has the same shape.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void ThrowLengthError(sbyte* p0);

    /// <summary>
    /// Works on a fixer and one shortcut pair, with a wide-text argument and a std.z location; the
    /// one-byte bool result reports the outcome.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool FixReference(BelretecDataSharing.BelretecDataReferenceFixer* p0, BelretecDataSharing.BelretecShortcutPair* p1, char* p2, std.z* p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsPairValid(BelretecDataSharing.BelretecShortcutPair* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsPairBroken(BelretecDataSharing.BelretecShortcutPair* p0);

    /// <summary>
    /// Takes the shortcut value and a separate AecRmCString location of the returned type.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AecRmCString* GetShortcutName(BelretecDataShortcutValue* p0, AecRmCString* p1);

    /// <summary>
    /// The object id is passed by value here, unlike the AcDbObjectId* arguments elsewhere, so its
    /// layout is copied across the call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool FixReferenceForObject(BelretecDataSharing.BelretecDataReferenceFixer* p0, AcDbObjectId p1);

    /// <summary>
    /// SetFixerFile and SetFixerFlag below both configure the contextual fixer type rather than the
    /// plain fixer used by FixReference.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void SetFixerFile(BelretecDataSharing.BelretecDataReferenceFixerContextual* p0, BelretecFilename* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void SetFixerFlag(BelretecDataSharing.BelretecDataReferenceFixerContextual* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsReferenceEntity(BelretecDbEntity* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsSourceEntity(BelretecDbEntity* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsObjectIdValid(AcDbObjectId* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsStringEmpty(aa* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int FindSubstring(aa* p0, char* p1);

    /// <summary>
    /// Reports through an ErrorStatus and hands the name back through the char** argument rather
    /// than as the return value.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus GetDatabaseFileName(AcDbDatabase* p0, char** p1);

    /// <summary>
    /// Windows shell routine whose result is an int, not a marshalled bool, so test it against 0:
    /// nonzero means the path exists.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int PathFileExistsW(char* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aa* GetPairSourcePath(BelretecDataSharing.BelretecShortcutPair* p0, aa* p1);

    /// <summary>
    /// Each Construct...Ops import takes and returns a pointer of the same ops type, one import per
    /// kind of shared object; the caller supplies the storage.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecDataSharing.BelretecViewFrameGroupOps* ConstructViewFrameGroupOps(BelretecDataSharing.BelretecViewFrameGroupOps* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecDataSharing.BelretecSurfaceOps* ConstructSurfaceOps(BelretecDataSharing.BelretecSurfaceOps* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecDataSharing.BelretecSampleLineOps* ConstructSampleLineOps(BelretecDataSharing.BelretecSampleLineOps* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecDataSharing.BelretecProfileOps* ConstructProfileOps(BelretecDataSharing.BelretecProfileOps* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecDataSharing.BelretecPressurePipeNetworkOps* ConstructPressurePipeNetworkOps(BelretecDataSharing.BelretecPressurePipeNetworkOps* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecDataSharing.BelretecPipeNetworkOps* ConstructPipeNetworkOps(BelretecDataSharing.BelretecPipeNetworkOps* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecDataSharing.BelretecCorridorOps* ConstructCorridorOps(BelretecDataSharing.BelretecCorridorOps* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecDataSharing.BelretecAlignmentOps* ConstructAlignmentOps(BelretecDataSharing.BelretecAlignmentOps* p0);

    /// <summary>
    /// Works on the manager, an object creator and a std.ad location, returning a one-byte bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool CreateDataObjects(BelretecDataSharing.BelretecDataSharingManager* p0, BelretecDataSharing.BelretecDataObjectCreator* p1, std.ad* p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecShortcutDepKey* GetDependencyKey(BelretecDataSharing.BelretecShortcutPair* p0, BelretecShortcutDepKey* p1);

    /// <summary>
    /// The index is a 64-bit unsigned value; the bool result reports whether a key was produced
    /// into the third argument.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool GetDependencyKeyAt(BelretecDataShortcutValue* p0, ulong p1, BelretecShortcutDepKey* p2);

    /// <summary>
    /// The trailing flag is passed as a one-byte bool alongside the manager and the pair.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool SynchronizePair(BelretecDataSharing.BelretecDataSharingManager* p0, BelretecDataSharing.BelretecShortcutPair* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    /// <summary>
    /// GetSourceHandle and GetReferenceHandle both take a handle location of the returned type.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcDbHandle* GetSourceHandle(BelretecDataSharing.BelretecShortcutPair* p0, AcDbHandle* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcDbHandle* GetReferenceHandle(BelretecDataSharing.BelretecShortcutPair* p0, AcDbHandle* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AecRmCString* GetShortcutSourceFile(BelretecDataShortcutValue* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AecRmCString* GetShortcutSourceName(BelretecDataShortcutValue* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AecRmCString* GetShortcutDescription(BelretecDataShortcutValue* p0);

    /// <summary>
    /// Takes the manager and two aa arguments and returns an aa pointer; GetProjectPath and
    /// GetDrawingProjectPath have the same return type.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aa* GetShortcutFolderPath(BelretecDataSharing.BelretecDataSharingManager* p0, aa* p1, aa* p2);

    /// <summary>
    /// Fills a std.ab location and two std.o locations; GetConfiguredProjects below has the same
    /// trailing arguments but reports a bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void GetWorkingFolderProjects(BelretecDataSharing.BelretecDataSharingManager* p0, std.ab* p1, std.o* p2, std.o* p3);

    /// <summary>
    /// Reads configuration from a file name into two aa arguments and reports success as a one-byte
    /// bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool ReadWorkingFolderConfig(BelretecDataSharing.BelretecWorkingFolderConfig* p0, BelretecFilename* p1, aa* p2, aa* p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool GetConfiguredProjects(BelretecDataSharing.BelretecWorkingFolderConfig* p0, std.ab* p1, std.o* p2, std.o* p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecDataSharing.BelretecWorkingFolderConfig* ConstructWorkingFolderConfig(BelretecDataSharing.BelretecWorkingFolderConfig* p0);

    /// <summary>
    /// Full save import: the three-argument managed overload further down forwards here with the
    /// flag true and kDHL_CURRENT.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus SaveDatabaseAs(AcDbDatabase* p0, char* p1, [MarshalAs(UnmanagedType.U1)] bool p2, AcDb.AcDbDwgVersion p3, SecurityParams* p4);

    /// <summary>
    /// Attach and detach both return ErrorStatus; attach also takes two one-byte bool flags.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus AttachDatabase(BelretecDataSharing.BelretecDataSharingManager* p0, AcDbDatabase* p1, [MarshalAs(UnmanagedType.U1)] bool p2, [MarshalAs(UnmanagedType.U1)] bool p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern Acad.ErrorStatus DetachDatabase(BelretecDataSharing.BelretecDataSharingManager* p0, AcDbDatabase* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aa* GetProjectPath(BelretecDataSharing.BelretecDataSharingManager* p0, aa* p1, aa* p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aa* GetDrawingProjectPath(BelretecDataSharing.BelretecDataSharingManager* p0, aa* p1, AcDbDatabase* p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool SetWorkingFolder(BelretecDataSharing.BelretecDataSharingManager* p0, BelretecFilename* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aa* ConstructString(aa* p0, sbyte* p1);

    /// <summary>
    /// Creates a folder from a file name and two aa values; the last flag is a one-byte bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool CreateProjectFolder(BelretecDataSharing.BelretecDataSharingManager* p0, BelretecFilename* p1, aa* p2, aa* p3, [MarshalAs(UnmanagedType.U1)] bool p4);

    /// <summary>
    /// Takes five aa pointers and returns one, so the result location and inputs all share one
    /// type.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aa* CombinePath(aa* p0, aa* p1, aa* p2, aa* p3, aa* p4);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool SplitPath(aa* p0, aa* p1, aa* p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecFilename* AssignFilename(BelretecFilename* p0, BelretecFilename* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aa* GetParentFolder(aa* p0, aa* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AecRmCString* ConstructRmString(AecRmCString* p0, aa* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool HasWorkingFolder(BelretecDataSharing.BelretecDataSharingManager* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsSubPath(aa* p0, aa* p1);

    /// <summary>
    /// CompareStrings and CompareStringsNoCase return an int order result in the usual negative,
    /// zero or positive form.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int CompareStrings(aa* p0, aa* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int CompareStringsNoCase(aa* p0, aa* p1);

    /// <summary>
    /// Returns a connector error-code enum instead of a bool, so compare it against the enum
    /// members.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecDCAPIWrapper.DesktopConnectorErrorCode GetConnectorDrives(BelretecDCAPIWrapper* p0, std.y* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsSimpleStringEmpty(aq* p0);

    /// <summary>
    /// Windows shell routine that creates a folder together with any missing parent folders; it
    /// returns 0 on success.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int SHCreateDirectoryExW(HWND__* p0, char* p1, _SECURITY_ATTRIBUTES* p2);

    /// <summary>
    /// Takes a source name and a wide-text suffix along with the result location.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecFilename* AppendToFilename(BelretecFilename* p0, BelretecFilename* p1, char* p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsProjectSet(BelretecDataSharing.BelretecDataSharingManager* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern char* GetStringBuffer(aq* p0);

    /// <summary>
    /// Takes the aa result location first and the data-shortcut exception object second.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aa* getMapExceptionDataShortcut(aa* p0, IDExceptionAPIDataShortcut* p1);

    /// <summary>
    /// The trailing flag is a one-byte bool; SetWorkingFolder above has the same
    /// manager-plus-file-name shape without it.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool SetProjectFolder(BelretecDataSharing.BelretecDataSharingManager* p0, BelretecFilename* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool RefreshShortcuts(BelretecDataSharing.BelretecDataSharingManager* p0, [MarshalAs(UnmanagedType.U1)] bool p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    /// <summary>
    /// Returns a file-status enum for a wide-text path.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecFileServices.Status CheckFileStatus(char* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool ValidateProjectFolder(BelretecDataSharing.BelretecDataSharingManager* p0, BelretecFilename* p1);

    /// <summary>
    /// Chooses the operation by ShortcutOpType.Type and passes two file names.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool PerformShortcutOperation(BelretecDataSharing.BelretecDataSharingManager* p0, BelretecDataSharing.ShortcutOpType.Type p1, BelretecFilename* p2, BelretecFilename* p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecFilename* GetDefaultFolder(BelretecDataSharing.BelretecDataSharingUtils* p0, BelretecFilename* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecFilename* CopyFilename(BelretecFilename* p0, BelretecFilename* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecFilename* GetWorkingFolder(BelretecDataSharing.BelretecDataSharingManager* p0, BelretecFilename* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool FilenameExists(BelretecFilename* p0);

    /// <summary>
    /// ConstructFilename comes in an aa-based form and a wide-text form; both take a uint as their
    /// third argument.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecFilename* ConstructFilename(BelretecFilename* p0, aa* p1, uint p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AecRmCString* ConstructRmString(AecRmCString* p0, char* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsShortcutValid(BelretecDataShortcutValue* p0);

    /// <summary>
    /// Takes a std.ak location of the returned type together with the pair.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern std.ak* GetPairEntries(BelretecDataSharing.BelretecShortcutPair* p0, std.ak* p1);

    /// <summary>
    /// Fills a std.z location from the manager; the trailing flag is a one-byte bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool GetShortcutPairs(BelretecDataSharing.BelretecDataSharingManager* p0, std.z* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    /// <summary>
    /// Imports of the C++ exception runtime used when native exceptions pass through managed
    /// frames.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int __CxxQueryExceptionSize();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int __CxxDetectRethrow(void* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool GetConnectorFolders(BelretecDCAPIWrapper* p0, std.y* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsConnectorAvailable();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsDriveListEmpty(std.y* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void DestroyConnectorWrapper(BelretecDCAPIWrapper* p0);

    /// <summary>
    /// Construct and destroy for the connector wrapper come as a pair, with the caller holding the
    /// storage.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecDCAPIWrapper* ConstructConnectorWrapper(BelretecDCAPIWrapper* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern char* GetFilenameText(BelretecFilename* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int GetStringLength(aq* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aa* AssignString(aa* p0, aa* p1);

    /// <summary>
    /// Native operator delete without a size; the sized form further down is what
    /// DeleteBoxedPointer and DeleteObjectCreator call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void delete(void* p0);

    /// <summary>
    /// Returns the address of the calling thread's errno, which MoveMemoryChecked writes through.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int* _errno();

    /// <summary>
    /// C runtime invalid-parameter handler, called by MoveMemoryChecked after it sets errno.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _invalid_parameter_noinfo();

    /// <summary>
    /// Returns the host application services object and takes no input.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AcDbHostApplicationServices* acdbHostApplicationServices();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern char* GetStringText(aq* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int CompareToText(aa* p0, char* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AecRmCString* ConstructRmString(AecRmCString* p0, AecRmCString* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern AecRmCString* ConstructRmString(AecRmCString* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void DestroyString(aa* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aq* ConstructSimpleString(aq* p0, IAtlStringMgr* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern IAtlStringMgr* AfxGetStringManager();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void DestroySimpleString(aq* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern aa* ConstructString(aa* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecFilename* ConstructFilename(BelretecFilename* p0, char* p1, uint p2);

    /// <summary>
    /// Standard C memmove: copies the byte count even when the two ranges overlap.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* memmove(void* p0, void* p1, ulong p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void ThrowOutOfRange(sbyte* p0);

    /// <summary>
    /// Raises a native C++ exception from an object and its throw information.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    /// <summary>
    /// Native operator new; the @ prefix is needed because new is a C# keyword. The allocation
    /// helpers use it for blocks under 4096 bytes.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* @new(ulong p0);

    /// <summary>
    /// Called anew each time by the API-implementation guard methods rather than cached.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern BelretecDataSharing.BelretecDataSharingManager* GetDataSharingManager();

    /// <summary>
    /// The trailing bool turns the manager's API implementations on or off; the guard methods pass
    /// false and then true.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool SetApiImplsEnabled(BelretecDataSharing.BelretecDataSharingManager* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    /// <summary>
    /// Releases memory given an address and a byte size; the one-argument form appears further
    /// down.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ReleaseMemory(void* p0, ulong p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void __std_exception_destroy(__std_exception_data* p0);

    /// <summary>
    /// Sized delete: the byte count has to match the size the object was allocated with.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void delete(void* p0, ulong p1);

    /// <summary>
    /// Initializes a Windows critical section with two uint arguments.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int InitCriticalSection(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

    /// <summary>
    /// Construct, terminate and destroy for an ATL COM module object.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern CAtlComModule* ConstructComModule(CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void TermComModule(CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyComModule(CAtlComModule* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void free(void* p0);

    /// <summary>
    /// Windows LocalFree: returns null when the memory was freed.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* LocalFree(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ReleaseMemory(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* _getFiberPtrId();

    /// <summary>
    /// Runs the C runtime's exit cleanup without ending the process; UninitializeDefaultDomain
    /// calls it.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _cexit();

    /// <summary>
    /// Suspends the calling thread for the given number of milliseconds.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void Sleep(uint p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void abort();

    /// <summary>
    /// Sets up the C runtime's stack-protection cookie.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void** __current_exception_context();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void terminate();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void** __current_exception();

    /// <summary>
    /// Waits for pending finalizers before collecting, so objects whose finalizers have just run
    /// can be reclaimed in the same pass; any exception from either step is swallowed so
    /// termination carries on.
    /// </summary>
    internal static void terminateManaged()
    {
        try
        {
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Constructing the guard turns the manager's API implementations off and returns t untouched;
    /// DestroyApiImplsGuard turns them on again, so the pair brackets a scope. There is no nesting
    /// count: the first guard destroyed re-enables them even while an outer guard is still alive.
    /// </summary>
    internal unsafe static BelretecDataSharing.RAIIManageAPIImplsDataShortcut* ConstructApiImplsGuard(BelretecDataSharing.RAIIManageAPIImplsDataShortcut* t)
    {
        SetApiImplsEnabled(GetDataSharingManager(), false);
        return t;
    }

    internal unsafe static void DestroyApiImplsGuard(BelretecDataSharing.RAIIManageAPIImplsDataShortcut* t)
    {
        SetApiImplsEnabled(GetDataSharingManager(), true);
    }

    /// <summary>
    /// Destroyed as an aa, which relies on an aa being the object's leading part;
    /// DestroyDependencyKey and DestroyRmString use the same cast.
    /// </summary>
    internal unsafe static void DestroyFilename(BelretecFilename* t)
    {
        DestroyString((aa*)t);
    }

    /// <summary>
    /// jv receives the same address under two pointer types; DestroySet does the same with ju.
    /// </summary>
    internal unsafe static void DestroyMap(std.ac* t)
    {
        jv((std.au*)t, (std.av*)t);
    }

    internal unsafe static void DestroyDependencyKey(BelretecShortcutDepKey* t)
    {
        DestroyString((aa*)t);
    }

    internal unsafe static void DestroySet(std.ae* t)
    {
        ju((std.ar*)t, (std.at*)t);
    }

    /// <summary>
    /// The holder's first 8 bytes are the owned address; 0 means it owns nothing, so the call is
    /// skipped and an empty holder needs no work.
    /// </summary>
    internal unsafe static void ReleaseUniquePointer(std.ai* t)
    {
        ulong address = (ulong)(*(long*)t);
        if (address != 0)
        {
            iz(address, 1);
        }
    }

    internal unsafe static void DeleteBoxedPointer(std.ag* t)
    {
        ulong address = (ulong)(*(long*)t);
        if (address != 0)
        {
            // 8 is the byte size handed to the sized delete and must equal the size the object was
            // allocated with.
            delete((void*)address, 8);
        }
    }

    /// <summary>
    /// hn runs on the object before its 152 bytes go to the sized delete; ResetObjectCreator
    /// repeats these two steps with the same size.
    /// </summary>
    internal unsafe static void DeleteObjectCreator(std.af* t)
    {
        BelretecDataSharing.BelretecDataObjectCreator* ptr;
        ulong address = (ulong)(*(long*)t);
        if (address != 0)
        {
            ptr = (BelretecDataSharing.BelretecDataObjectCreator*)address;
            hn(ptr);
            delete(ptr, 152);
        }
    }

    /// <summary>
    /// Forwards to io; DestroyNameList, DestroyPairList, DestroyProjectList and DestroyIdList
    /// follow the same one-call pattern with iq, it, iu and ix.
    /// </summary>
    internal unsafe static void DestroyCreatedList(std.ad* t)
    {
        io(t);
    }

    internal unsafe static void DestroyNameList(std.o* t)
    {
        iq(t);
    }

    internal unsafe static void DestroyPairList(std.z* t)
    {
        it(t);
    }

    internal unsafe static void DestroyProjectList(std.ab* t)
    {
        iu(t);
    }

    internal unsafe static void DestroyIdList(std.p* t)
    {
        ix(t);
    }

    /// <summary>
    /// Only the element pointer is stored, in the iterator's first 8 bytes; t is returned so the
    /// call can be used as an expression.
    /// </summary>
    internal unsafe static std.v* ConstructIterator(std.v* t, int* _Parg, std._Container_base0* _Pvector)
    {
        *(long*)t = (long)_Parg;
        return t;
    }

    internal unsafe static int* AllocateInts(std.ap* t, ulong _Count)
    {
        void* _Ptr;
        // 4611686018427387903 is 2^62 - 1, the largest count whose size at 4 bytes per int fits in
        // 64 bits; one more, 2^62, would make byteCount wrap to 0, so such counts go to ob
        // instead.
        if (_Count > 4611686018427387903)
        {
            ob();
        }
        ulong byteCount = _Count * 4;
        // Blocks of 4096 bytes or more take the oc path; smaller ones use operator new. Example:
        // 1000 ints is 4000 bytes and uses new, while 1024 ints is exactly 4096 and goes to oc.
        if (byteCount >= 4096)
        {
            _Ptr = oc(byteCount);
        }
        else if (byteCount != 0)
        {
            _Ptr = @new(byteCount);
        }
        else
        {
            // A zero count allocates nothing and returns null, so callers must accept null for an
            // empty request.
            _Ptr = null;
        }
        return (int*)_Ptr;
    }

    /// <summary>
    /// Reinterprets the holder as std.bo for kq.
    /// </summary>
    internal unsafe static void DestroyBoostHolder(boost.be* t)
    {
        kq((std.bo*)t);
    }

    /// <summary>
    /// Casting to int makes IsDefined test the raw number against the declared members: a value
    /// made from an arbitrary int that matches no member fails, and so does a bitwise combination
    /// that is not itself a declared member. The thrown message ends with the enum's type name,
    /// DataShortcutEntityType.
    /// </summary>
    internal static void ValidateEntityType(Autodesk.Civil.DataShortcuts.DataShortcutEntityType enumValue)
    {
        Type targetType = typeof(Autodesk.Civil.DataShortcuts.DataShortcutEntityType);
        if (!Enum.IsDefined(targetType, (int)enumValue))
        {
            string name = targetType.Name;
            throw new ArgumentException("It's not valid enum value for " + name);
        }
    }

    /// <summary>
    /// Nothing to run: int elements need no per-element cleanup, so any range, including an empty
    /// one, is accepted; the sbyte version below is the same.
    /// </summary>
    internal unsafe static void DestroyIntRange(int* _First, int* _Last, std.ap* _Al)
    {
    }

    internal unsafe static void DestroyByteRange(sbyte* _First, sbyte* _Last, std.az* _Al)
    {
    }

    /// <summary>
    /// Empty body; calling it has no effect, and the same holds for the other empty destroyers
    /// further down.
    /// </summary>
    internal unsafe static void DestroyEmptyHolder(std.bi* t)
    {
    }

    /// <summary>
    /// Same null-skipping pattern as ReleaseUniquePointer, but ix receives the raw address, the
    /// helper that DestroyIdList calls with a typed pointer; ReleasePairListHolder does the same
    /// with it.
    /// </summary>
    internal unsafe static void ReleaseIdListHolder(std.bj* t)
    {
        ulong address = (ulong)(*(long*)t);
        if (address != 0)
        {
            ix(address);
        }
    }

    internal unsafe static void ReleasePairListHolder(std.bk* t)
    {
        ulong address = (ulong)(*(long*)t);
        if (address != 0)
        {
            it(address);
        }
    }

    /// <summary>
    /// Same pattern with il: the first 8 bytes hold the address and 0 skips the release.
    /// </summary>
    internal unsafe static void ReleaseListHolder(std.bl* t)
    {
        ulong address = (ulong)(*(long*)t);
        if (address != 0)
        {
            il(address);
        }
    }

    internal unsafe static void DestroyNodeHolder(bm* t)
    {
        kn(t);
    }

    /// <summary>
    /// The old pointer is read and the new one stored before the old object is torn down, so the
    /// holder already holds _Ptr while hn and the 152-byte sized delete run. Passing null empties
    /// the holder; a null old pointer means there is nothing to destroy.
    /// </summary>
    internal unsafe static void ResetObjectCreator(std.af* t, BelretecDataSharing.BelretecDataObjectCreator* _Ptr)
    {
        BelretecDataSharing.BelretecDataObjectCreator* ptr = (BelretecDataSharing.BelretecDataObjectCreator*)(*(long*)t);
        *(long*)t = (long)_Ptr;
        if (ptr != null)
        {
            hn(ptr);
            delete(ptr, 152);
        }
    }

    internal unsafe static std.al* AllocateWideChars(std.am* t, ulong _Count)
    {
        void* _Ptr;
        // 9223372036854775807 is 2^63 - 1, the largest count that still fits in 64 bits at 2 bytes
        // per character; AllocateChars uses the same limit.
        if (_Count > 9223372036854775807)
        {
            ob();
        }
        ulong byteCount = _Count * 2;
        // Example: 2047 characters is 4094 bytes and uses new, while 2048 characters reach 4096
        // and take the oc path.
        if (byteCount >= 4096)
        {
            _Ptr = oc(byteCount);
        }
        else if (byteCount != 0)
        {
            _Ptr = @new(byteCount);
        }
        else
        {
            _Ptr = null;
        }
        return (std.al*)_Ptr;
    }

    internal unsafe static BelretecDataSharing.BelretecShortcutPair* AllocateShortcutPairs(std.aw* t, ulong _Count)
    {
        void* _Ptr;
        // 576460752303423487 is 2^59 - 1, the overflow limit for 32-byte elements, the element
        // size used on the next line.
        if (_Count > 576460752303423487)
        {
            ob();
        }
        ulong byteCount = _Count * 32;
        // Example: 127 elements is 4064 bytes and uses new; 128 elements is 4096 and goes to oc.
        if (byteCount >= 4096)
        {
            _Ptr = oc(byteCount);
        }
        else if (byteCount != 0)
        {
            _Ptr = @new(byteCount);
        }
        else
        {
            _Ptr = null;
        }
        return (BelretecDataSharing.BelretecShortcutPair*)_Ptr;
    }

    internal unsafe static void DestroyEmptyList(std.bt* t)
    {
    }

    internal unsafe static ATL.aa* AllocateStrings(std.ba* t, ulong _Count)
    {
        void* _Ptr;
        // 2305843009213693951 is 2^61 - 1, the overflow limit for 8-byte elements.
        if (_Count > 2305843009213693951)
        {
            ob();
        }
        ulong byteCount = _Count * 8;
        // Example: 511 elements is 4088 bytes and uses new; 512 elements is 4096 and goes to oc. A
        // zero count returns null as in the other allocators.
        if (byteCount >= 4096)
        {
            _Ptr = oc(byteCount);
        }
        else if (byteCount != 0)
        {
            _Ptr = @new(byteCount);
        }
        else
        {
            _Ptr = null;
        }
        return (aa*)_Ptr;
    }

    /// <summary>
    /// Sorts the three ints in place into ascending order using the built-in less-than, with at
    /// most three comparisons; afterwards *_Mid holds the median of the three.
    /// </summary>
    internal unsafe static void SortThree(int* _First, int* _Mid, int* _Last, std.x _Pred)
    {
        int mid = *_Mid;
        int first = *_First;
        // Step one orders the first two slots. Example with 3, 1, 2: mid 1 is less than first 3,
        // so they swap, giving 1, 3, 2.
        if (mid < first)
        {
            *_Mid = first;
            *_First = mid;
        }
        int last = *_Last;
        // Step two moves the larger of middle and last into _Last; continuing the example, last 2
        // is less than mid 3, giving 1, 2, 3.
        if (last < *_Mid)
        {
            *_Last = *_Mid;
            *_Mid = last;
            first = *_First;
            // Only a value that has just moved into the middle can be smaller than the first, so
            // the first pair is checked again: 2, 3, 1 becomes 2, 1, 3 and then 1, 2, 3.
            if (last < first)
            {
                *_Mid = first;
                *_First = last;
            }
        }
    }

    /// <summary>
    /// Forwards the writable object to mq.
    /// </summary>
    internal unsafe static void DestroyWritableObject(WritableAcDbObject* t)
    {
        mq(t);
    }

    /// <summary>
    /// Throws ArgumentException with both texts when status is false. The argument order is message
    /// then paramName, the reverse of CheckArgumentRange.
    /// </summary>
    internal static void CheckArgument([MarshalAs(UnmanagedType.U1)] bool status, string message, string paramName)
    {
        if (!status)
        {
            throw new ArgumentException(message, paramName);
        }
    }

    /// <summary>
    /// Here paramName comes before message, matching ArgumentOutOfRangeException's own constructor
    /// order.
    /// </summary>
    internal static void CheckArgumentRange([MarshalAs(UnmanagedType.U1)] bool status, string paramName, string message)
    {
        if (!status)
        {
            // With both texts null, the exception is built with its default text.
            if (null == paramName && null == message)
            {
                throw new ArgumentOutOfRangeException();
            }
            // A parameter name alone gives the name-only constructor.
            if (null != paramName && null == message)
            {
                throw new ArgumentOutOfRangeException(paramName);
            }
            if (null != paramName && null != message)
            {
                throw new ArgumentOutOfRangeException(paramName, message);
            }
        }
    }

    /// <summary>
    /// Always saves with the flag true and kDHL_CURRENT; any other version needs the five-argument
    /// import directly.
    /// </summary>
    internal unsafe static Acad.ErrorStatus SaveDatabaseAs(AcDbDatabase* t, char* fileName, SecurityParams* pSecParams)
    {
        return SaveDatabaseAs(t, fileName, true, AcDb.AcDbDwgVersion.kDHL_CURRENT, pSecParams);
    }

    /// <summary>
    /// UnmanagedObject exposes the wrapper's native pointer; the cast transfers no ownership, so
    /// the returned pointer is only valid while the wrapper's native object is.
    /// </summary>
    internal unsafe static AcDbDatabase* GetDatabaseImpl(Autodesk.AutoCAD.DatabaseServices.Database database)
    {
        IntPtr unmanagedObject = database.UnmanagedObject;
        return (AcDbDatabase*)(void*)unmanagedObject;
    }

    /// <summary>
    /// Throws InvalidOperationException with message when status is false; the two-argument
    /// CheckArgument below does the same with ArgumentException.
    /// </summary>
    internal static void CheckOperation([MarshalAs(UnmanagedType.U1)] bool status, string message)
    {
        if (!status)
        {
            throw new InvalidOperationException(message);
        }
    }

    internal static void CheckArgument([MarshalAs(UnmanagedType.U1)] bool status, string message)
    {
        if (!status)
        {
            throw new ArgumentException(message);
        }
    }

    /// <summary>
    /// Bounds-checked copy in the style of memmove_s. It returns 0 on success, 22 (EINVAL) for a
    /// null pointer and 34 (ERANGE) when the destination is too small; both failures also set errno
    /// to that code and call the invalid-parameter handler before returning.
    /// </summary>
    internal unsafe static int MoveMemoryChecked(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        // A zero-length copy succeeds before any pointer is checked, so null buffers are accepted
        // when _SourceSize is 0.
        if (_SourceSize == 0)
        {
            return 0;
        }
        if (_Destination == null)
        {
            *(int*)_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if (_Source == null)
        {
            *(int*)_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        // Example: _DestinationSize 16 with _SourceSize 24 returns 34 and copies nothing; equal
        // sizes are allowed.
        if (_DestinationSize < _SourceSize)
        {
            *(int*)_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }
        // memmove copes with overlapping ranges, which is why CopyObjectIds sends same-buffer
        // copies here.
        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    /// <summary>
    /// Sizes are counted in object ids of 8 bytes each: nBufLen is the destination capacity and
    /// nCount the number to copy. Example: nBufLen 4 and nCount 3 pass 32 and 24 bytes.
    /// </summary>
    internal unsafe static void CopyObjectIds(AcDbObjectId* pDest, int nBufLen, AcDbObjectId* pSource, int nCount, [MarshalAs(UnmanagedType.U1)] bool bSameBuffer)
    {
        // A count of zero or less copies nothing, and the conversion to ulong happens only after
        // this test, so a negative nCount never turns into a huge byte size.
        if (nCount > 0)
        {
            // bSameBuffer marks source and destination as parts of one buffer whose ranges may
            // overlap, so the overlap-safe MoveMemoryChecked is used; separate buffers go to nl.
            if (bSameBuffer)
            {
                MoveMemoryChecked(pDest, (ulong)nBufLen * 8uL, pSource, (ulong)nCount * 8uL);
            }
            else
            {
                nl(pDest, (ulong)nBufLen * 8uL, pSource, (ulong)nCount * 8uL);
            }
        }
    }

    internal unsafe static void DestroyRmString(AecRmCString* t)
    {
        DestroyString((aa*)t);
    }

    /// <summary>
    /// Returns 9223372036854775806, one less than long.MaxValue, whatever t is.
    /// </summary>
    internal unsafe static ulong GetMaxSize(std.y* t)
    {
        return 9223372036854775806uL;
    }

    internal unsafe static char* AllocateChars(std.ax* t, ulong _Count)
    {
        void* _Ptr;
        if (_Count > 9223372036854775807)
        {
            ob();
        }
        ulong byteCount = _Count * 2;
        if (byteCount >= 4096)
        {
            _Ptr = oc(byteCount);
        }
        else if (byteCount != 0)
        {
            _Ptr = @new(byteCount);
        }
        else
        {
            _Ptr = null;
        }
        return (char*)_Ptr;
    }

    internal unsafe static void DestroyStringBox(std.bb._Bxty* t)
    {
    }

    internal unsafe static void DestroyEmptyChain(std.ch* t)
    {
    }

    /// <summary>
    /// Registers ok through _atexit_m as a function pointer.
    /// </summary>
    internal unsafe static void RegisterStaticDestructor()
    {
        _atexit_m((delegate*<void>)(&ok));
    }

    /// <summary>
    /// Used when cleanup after a failed load throws too: innerException is the load failure and
    /// nestedException the cleanup failure, which may be null.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds handler to ModuleUninitializer's handler list; InitializeUninitializer passes
    /// DomainUnload here.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        // The field holds a DllMain reason code; 0 and 1 are the Windows process-detach and
        // process-attach codes, during which this reports managed code as unsafe. Any other value,
        // such as the thread attach and detach codes, returns true.
        switch (__scrt_native_dllmain_reason)
        {
        case 0u:
        case 1u:
            return false;
        }
        return true;
    }

    [SecuritySafeCritical]
    internal unsafe static int DefaultDomainCallback(void* cookie)
    {
        // Returns 0 for any cookie; KeepAlive only keeps its argument reachable and changes no
        // state.
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInitializationNeeded()
    {
        // True when ow() holds and fy is false, or when ox() holds, ge is false and the native
        // startup state is still uninitialized. UninitializeDefaultDomain clears fy and ge, and
        // resets the startup state when gb is set, so this can report true again afterwards.
        return ((ow() && !fy) || (ox() && !ge && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)) ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsProcessInitialized()
    {
        return fw;
    }

    /// <summary>
    /// Each Reset method puts one piece of load state back to its start value (0, false or
    /// Progress.NotStarted) and touches nothing else, so a full reset needs every relevant call.
    /// </summary>
    internal static void ResetInitialized()
    {
        initialized = 0;
    }

    internal static void ResetUninitialized()
    {
        uninitialized = 0;
    }

    internal static void ResetDomainEntered()
    {
        domainEntered = false;
    }

    internal static void ResetProcessProgress()
    {
        initProcessProgress = Progress.NotStarted;
    }

    internal static void ResetNativeProgress()
    {
        initNativeProgress = Progress.NotStarted;
    }

    internal static void ResetAppDomainProgress()
    {
        initAppDomainProgress = Progress.NotStarted;
    }

    internal static void ResetVtablesProgress()
    {
        initVtablesProgress = Progress.NotStarted;
    }

    [SecuritySafeCritical]
    internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* t)
    {
        // The message is stored before pa runs, so if pa throws, GetErrorMessage on the same
        // object names the default-appdomain step instead of the generic load failure.
        SetErrorMessage((cl*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        pa();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void InitializeUninitializer(LanguageSupport* t)
    {
        // Same pattern: the message names the unload-event registration step before DomainUnload
        // is registered.
        SetErrorMessage((cl*)t, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(DomainUnload));
    }

    [SecurityCritical]
    internal static void RunAppExitCallbacks()
    {
        // DomainUnload and Cleanup both reach _app_exit_callback through here.
        _app_exit_callback();
    }

    [SecurityCritical]
    internal unsafe static int UninitializeDefaultDomain(void* cookie)
    {
        // _exit_callback runs first, and fy is cleared afterwards.
        _exit_callback();
        fy = false;
        // When gb is set, _cexit runs, then the startup state returns to uninitialized and gb is
        // cleared, so a second call skips this block.
        if (gb)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            gb = false;
        }
        // ge is cleared in every case, and the method always returns 0.
        ge = false;
        return 0;
    }

    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static void DomainUnload(object A_0, EventArgs A_1)
    {
        // Runs only when initialized is nonzero and this call is the one that swaps uninitialized
        // from 0 to 1; the exchange is atomic, so two unload events on different threads cannot
        // both get past it.
        if (initialized != 0 && Interlocked.Exchange(ref uninitialized, 1) == 0)
        {
            // fz is decremented atomically before the exit callbacks run, while pr runs after them
            // and only for the call that brought fz to 0. Example: with fz at 2, one unload leaves
            // 1 and skips pr; the next reaches 0 and runs pr.
            bool lastDomain = Interlocked.Decrement(ref fz) == 0;
            RunAppExitCallbacks();
            if (lastDomain)
            {
                pr();
            }
        }
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void Cleanup(LanguageSupport* t, Exception innerException)
    {
        try
        {
            // Undoes the increment Initialize made, with the same decrement, callback and
            // pr-at-zero sequence as DomainUnload but without the initialized and uninitialized
            // guard.
            bool lastDomain = Interlocked.Decrement(ref fz) == 0;
            RunAppExitCallbacks();
            if (lastDomain)
            {
                pr();
            }
        }
        catch (Exception e)
        {
            // A failure during cleanup is thrown together with the original load failure, so
            // neither exception is lost.
            Exception nestedException = e;
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            // This catch takes thrown objects that are not Exception instances; the original
            // failure is still reported, with no nested exception.
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    [SecurityCritical]
    internal unsafe static LanguageSupport* ConstructLanguageSupport(LanguageSupport* t)
    {
        // t's first 8 bytes receive a GCHandle whose target starts as null; SetErrorMessage fills
        // it later, and DestroyLanguageSupport must free it or the handle stays allocated.
        AllocateHandle((cl*)t);
        return t;
    }

    [SecurityCritical]
    internal unsafe static void DestroyLanguageSupport(LanguageSupport* t)
    {
        FreeHandle((cl*)t);
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void Initialize(LanguageSupport* t)
    {
        // entered records whether fz was incremented, so Cleanup only undoes an increment that
        // actually happened.
        bool entered = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // Generic message first; any SetErrorMessage call on t before a failure replaces it,
            // and the catch blocks report whatever text is current.
            SetErrorMessage((cl*)t, "The C++ module failed to load.\n");
            // The empty try with its work in finally, after PrepareConstrainedRegions, keeps the
            // increment and the entered flag from being split by an asynchronous exception such as
            // a thread abort: either both happen or neither does.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref fz);
                entered = true;
            }
            // po runs only after fz has been raised; if it throws, control passes to the catch
            // blocks below.
            po(t);
        }
        catch (Exception ex)
        {
            if (entered)
            {
                Cleanup(t, ex);
            }
            // After Cleanup, ModuleLoadException carries the current message and the original
            // exception. If Cleanup itself fails, its nested exception is thrown instead and this
            // line is not reached.
            ThrowModuleLoadException(GetErrorMessage((cl*)t), ex);
        }
        catch
        {
            if (entered)
            {
                Cleanup(t, null);
            }
            ThrowModuleLoadException(GetErrorMessage((cl*)t), null);
        }
    }

    [SecuritySafeCritical]
    internal unsafe static string GetErrorMessage(cl* t)
    {
        // Rebuilds the GCHandle from t's first 8 bytes and casts its target to string; the handle
        // must still be allocated, so reading after FreeHandle fails.
        return (string)GCHandle.FromIntPtr(new IntPtr(*(long*)t)).Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static cl* SetErrorMessage(cl* t, string value)
    {
        // Replaces the target of the existing handle rather than allocating another one, so
        // repeated calls reuse one handle; t is returned for chaining.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)t));
        handle.Target = value;
        return t;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeHandle(cl* t)
    {
        // After Free the field is zeroed, so the object no longer carries a stale handle value.
        IntPtr value = new IntPtr(*(long*)t);
        ((GCHandle)value).Free();
        *(long*)t = 0L;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static cl* AllocateHandle(cl* t)
    {
        // GCHandle.Alloc with a null target gives a normal, strong handle, which keeps the message
        // stored later alive until FreeHandle.
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)t = (long)handle;
        return t;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static ValueType GetLockHandle()
    {
        // A null lockHandle gives null; otherwise the pointer becomes a GCHandle again, returned
        // boxed as ValueType so that null can also be returned.
        if (lockHandle != null)
        {
            IntPtr value = new IntPtr(lockHandle);
            return GCHandle.FromIntPtr(value);
        }
        return null;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void SetLockObject(object value)
    {
        // lockHandle is cleared before qe receives the new object.
        lockHandle = null;
        qe(value);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasLockObject()
    {
        // Answers by whether qf() returns a non-null object; EnterLock, ExitLock and the Try
        // variants all rely on the same qf() result.
        return (qf() != null) ? true : false;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void AddLockReference()
    {
        // The lock object is created on the first reference, and the count restarts from 0 at that
        // point. Example: starting with no lock object, two calls leave a new object and a count
        // of 2.
        if (!HasLockObject())
        {
            SetLockObject(new object());
            lockRefCount = 0;
        }
        lockRefCount++;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ReleaseLockReference()
    {
        // Each release lowers the count, and qg runs only at exactly 0, so one release after two
        // adds leaves the lock in place.
        lockRefCount--;
        if (lockRefCount == 0)
        {
            qg();
        }
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void EnterLock()
    {
        // Monitor.Enter on qf()'s object; each call must be matched by ExitLock on the same
        // thread, and Monitor rejects a null object, which is what TryEnterLock checks for first.
        Monitor.Enter(qf());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ExitLock()
    {
        Monitor.Exit(qf());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        // Enters only when a lock object exists and reports whether it did; pair a true result
        // with TryExitLock or ExitLock.
        bool result = false;
        if (HasLockObject())
        {
            EnterLock();
            result = true;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        // Exits only when a lock object exists; it must follow a successful enter on the same
        // thread.
        bool result = false;
        if (HasLockObject())
        {
            ExitLock();
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        // Adds a reference, creating the lock object when needed, then reports whether one now
        // exists; each call should be balanced by UninitializeLock.
        AddLockReference();
        return HasLockObject();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void UninitializeLock()
    {
        // Drops one reference; qg is called only when the count returns to 0.
        ReleaseLockReference();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static int _initatexit_m()
    {
        bool expected = true;
        int result = 0;
        // Allocation happens only when InitializeLock reports a lock object; otherwise nothing is
        // allocated and 0 is returned.
        if (InitializeLock() == expected)
        {
            // AllocHGlobal throws OutOfMemoryException rather than returning zero when it cannot
            // allocate the 256 bytes.
            IntPtr block = Marshal.AllocHGlobal(256);
            // Only the EncodePointer form is kept; gu starts equal to gq, and gr gets 32, which is
            // 256 bytes divided by 8-byte function pointers.
            gq = (delegate*<void>*)EncodePointer(block.ToPointer());
            gu = gq;
            gr = 32uL;
            result = 1;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static int _initatexit_app_domain()
    {
        bool expected = true;
        // Unlike _initatexit_m, this returns 1 even when InitializeLock reports no lock object, in
        // which case the three fields keep their previous values.
        if (InitializeLock() == expected)
        {
            IntPtr block = Marshal.AllocHGlobal(256);
            // Begin and end start at the same encoded address, meaning an empty list with room for
            // 32 eight-byte entries in the 256-byte block.
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(block.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32uL;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        // typeof(ThisModule).Module is the module that defines ThisModule; ResolveMethodPointer
        // resolves tokens against its handle.
        return typeof(ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        // The incoming value is a metadata method token carried in a function-pointer type, not a
        // callable address: it is narrowed to int, resolved within this module, and the real entry
        // address from GetFunctionPointer is returned.
        RuntimeMethodHandle method = GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken);
        return (delegate*<void*>)method.GetFunctionPointer().ToPointer();
    }
}
