/*
 * Provides the low-level glue used by the add-in's native code: pointer-based helpers for vectors
 * of 32-byte folder mappings, 8-byte library pointers, 496-byte server file versions and 8-byte
 * string elements, plus COM interface handles, BSTR wrappers and GCHandle boxes that hold a
 * managed DWF publisher. Container iterators store a raw element address and step it by the
 * element size. Each buffer pairs an allocate call, in-place construction, element destruction and
 * a deallocate call, and these must agree on the same element size. Ownership of handles passes by
 * copying the 8-byte pointer and zeroing the old slot. A few members call into the managed Vault
 * connection, the help system and the garbage collector.
 */
using System;

internal partial class Module1 {
    /// <summary>
    /// Appends a backslash separator through AppendSlashChar, passing _path along, by treating the
    /// directory as a DirectoryInfo; the same pointer is returned so calls can be chained.
    /// </summary>
    internal static unsafe DirectoryHandle* AppendPathSeparator(DirectoryHandle* directory, ATL.NativeStringBuffer* _path) {
        AppendSlashChar((DirectoryInfo*)directory, _path, (DirectoryInfo.eSlashChar)'\\');
        return directory;
    }
    /// <summary>
    /// Appends a backslash like the overload above, but without a path argument.
    /// </summary>
    internal static unsafe DirectoryHandle* AppendPathSeparator(DirectoryHandle* directory) {
        AppendSlashChar((DirectoryInfo*)directory, (DirectoryInfo.eSlashChar)'\\');
        return directory;
    }
    /// <summary>
    /// Assigns through AssignStringValue, which runs the value through ForwardFaArgAlt and then
    /// AssignStringCore; the holder is updated in place.
    /// </summary>
    internal static unsafe void AssignString(std.StringHolder* holder, ATL.NativeStringBuffer* _Val) {
        AssignStringValue(holder, _Val);
    }
    internal static unsafe void AssignStringValue(std.StringHolder* holder, ATL.NativeStringBuffer* value) {
        ATL.NativeStringBuffer* assigned = AssignStringCore(holder, ForwardFaArgAlt(value));
    }
    internal static unsafe void ResetString(std.StringHolder* holder) {
        TidyString(holder);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasHandle(int @null, ComHandle* _This) {
        if (@null != 0) {
            _com_issue_error(-2147467261);
        }
        int isSet;
        if (*(long*)_This != 0L) {
            isSet = 1;
        } else {
            isSet = 0;
        }
        bool result = isSet != 0;
        return result;
    }
    /// <summary>
    /// Returns the interface pointer held in the handle's first 8 bytes; when that slot is zero,
    /// _com_issue_error is called instead, and result keeps its default null value if control comes
    /// back.
    /// </summary>
    internal static unsafe Inventor.FileLocations* GetFileLocations(ComHandle* handle) {
        Inventor.FileLocations* result = default;
        if (*(long*)handle != 0L) {
            result = *(Inventor.FileLocations**)handle;
        } else {
            _com_issue_error(-2147467261);
        }
        return result;
    }
    /// <summary>
    /// Moves the stored interface pointer: target takes source's 8-byte value and source is then
    /// zeroed, so afterwards only target holds it. Whatever target held before is overwritten here
    /// and not released.
    /// </summary>
    internal static unsafe ComHandle* TransferOwnership(ComHandle* target, ComHandle* source) {
        *(long*)target = *(long*)source;
        *(long*)source = 0L;
        return target;
    }
    /// <summary>
    /// Returns false only when str1 is exactly one character long and that character is ch2. For
    /// example "\" with '\\' gives false, while "ab" or an empty string gives true. The &amp;&amp;
    /// short-circuits, so GetCharAt is never asked for index 0 of an empty string.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNotSingleChar(ATL.NativeStringBuffer* str1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char ch2) {
        int differs;
        if (GetLength((ATL.KjString*)str1) == 1 && GetCharAt((ATL.KjString*)str1, 0) == ch2) {
            differs = 0;
        } else {
            differs = 1;
        }
        bool result = differs != 0;
        return result;
    }
    /// <summary>
    /// Returns true when CompareStrings, given str1 and str2's character pointer, yields a non-zero
    /// value, and false when it yields zero.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool MatchesString(ATL.NativeStringBuffer* str1, ATL.NativeStringBuffer* str2) {
        int matches;
        if (CompareStrings(str1, GetStringPointer((ATL.KjString*)str2)) != 0) {
            matches = 1;
        } else {
            matches = 0;
        }
        bool result = matches != 0;
        return result;
    }
    /// <summary>
    /// Logical negation of IsNotSingleChar, with the same length-first test: true only for a
    /// one-character string equal to ch2.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSingleChar(ATL.NativeStringBuffer* str1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char ch2) {
        int isSingle;
        if (GetLength((ATL.KjString*)str1) == 1 && GetCharAt((ATL.KjString*)str1, 0) == ch2) {
            isSingle = 1;
        } else {
            isSingle = 0;
        }
        bool result = isSingle != 0;
        return result;
    }
    /// <summary>
    /// Sets up the holder, viewed as a folder-mapping iterator, to point at mapping and belong to
    /// container; the holder is returned for chaining.
    /// </summary>
    internal static unsafe std.FolderMappingIteratorHolder* InitFolderMappingHolder(std.FolderMappingIteratorHolder* holder, VaultFileSystem.VaultProjectFolderMapping* mapping, std._Container_base0* container) {
        InitFolderIterator((std.FolderMappingIterator*)holder, mapping, container);
        return holder;
    }
    /// <summary>
    /// Library counterpart of InitFolderMappingHolder: the holder becomes a library iterator at the
    /// given pointer slot.
    /// </summary>
    internal static unsafe std.LibraryIteratorHolder* InitLibraryHolder(std.LibraryIteratorHolder* holder, VaultFileSystem.VaultProjectLibrary** library, std._Container_base0* container) {
        InitLibraryIterator((std.LibraryIterator*)holder, library, container);
        return holder;
    }
    /// <summary>
    /// Iterators are equal when their stored element addresses match; ValidateFolderIterator runs
    /// first on both, then the first 8 bytes of each are compared. This is how a loop detects that
    /// it has reached the end iterator.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FolderIteratorEquals(std.FolderMappingIterator* iterator, std.FolderMappingIterator* _Right) {
        ValidateFolderIterator(iterator, _Right);
        int same;
        if (*(long*)iterator == *(long*)_Right) {
            same = 1;
        } else {
            same = 0;
        }
        bool result = same != 0;
        return result;
    }
    /// <summary>
    /// Moves to the next element by adding 32 bytes to the stored address, the size of one folder
    /// mapping that the 32-byte construct and deallocate helpers also use; for example 0x1000
    /// becomes 0x1020. The iterator is changed in place and returned. There is no bounds check, so
    /// callers test against the end with FolderIteratorEquals before reading.
    /// </summary>
    internal static unsafe std.FolderMappingIterator* AdvanceFolderIterator(std.FolderMappingIterator* iterator) {
        *(long*)iterator = *(long*)iterator + 32L;
        std.FolderMappingIterator* result = iterator;
        return result;
    }
    /// <summary>
    /// Returns the stored element address as is; for an end iterator this is the past-the-end
    /// address, which must not be dereferenced.
    /// </summary>
    internal static unsafe VaultFileSystem.VaultProjectFolderMapping* GetFolderMapping(std.FolderMappingIterator* iterator) {
        VaultFileSystem.VaultProjectFolderMapping* result = *(VaultFileSystem.VaultProjectFolderMapping**)iterator;
        return result;
    }
    /// <summary>
    /// Writes the element address into the iterator's first field, then registers the container
    /// through AdoptContainer.
    /// </summary>
    internal static unsafe std.FolderMappingIterator* InitFolderIterator(std.FolderMappingIterator* iterator, VaultFileSystem.VaultProjectFolderMapping* _Parg, std._Container_base0* _Pvector) {
        *(VaultFileSystem.VaultProjectFolderMapping**)iterator = _Parg;
        AdoptContainer((std._Iterator_base0*)iterator, (void*)_Pvector);
        return iterator;
    }
    /// <summary>
    /// Zeroes the 8-byte pointer slot without releasing what it pointed to; ClearPointerAlt does
    /// the same for the other holder type.
    /// </summary>
    internal static unsafe ATL.PointerHolder* ClearPointer(ATL.PointerHolder* holder) {
        *(long*)holder = 0L;
        return holder;
    }
    internal static unsafe ATL.PointerHolderAlt* ClearPointerAlt(ATL.PointerHolderAlt* holder) {
        *(long*)holder = 0L;
        return holder;
    }
    /// <summary>
    /// Same test as FolderIteratorEquals for library iterators: ValidateLibraryIterator runs first,
    /// then the raw stored addresses are compared.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool LibraryIteratorEquals(std.LibraryIterator* iterator, std.LibraryIterator* _Right) {
        ValidateLibraryIterator(iterator, _Right);
        int same;
        if (*(long*)iterator == *(long*)_Right) {
            same = 1;
        } else {
            same = 0;
        }
        bool result = same != 0;
        return result;
    }
    /// <summary>
    /// Steps by 8 bytes, one VaultProjectLibrary pointer, because the library vector stores
    /// pointers rather than library objects; 0x2000 becomes 0x2008.
    /// </summary>
    internal static unsafe std.LibraryIterator* AdvanceLibraryIterator(std.LibraryIterator* iterator) {
        *(long*)iterator = *(long*)iterator + 8L;
        std.LibraryIterator* result = iterator;
        return result;
    }
    /// <summary>
    /// Returns the address of the current pointer slot, not the library itself; a further
    /// dereference is needed to reach the VaultProjectLibrary.
    /// </summary>
    internal static unsafe VaultFileSystem.VaultProjectLibrary** GetLibrary(std.LibraryIterator* iterator) {
        VaultFileSystem.VaultProjectLibrary** result = *(VaultFileSystem.VaultProjectLibrary***)iterator;
        return result;
    }
    /// <summary>
    /// Stores the slot address first, then ties the iterator to its container through
    /// AdoptContainer, as InitFolderIterator does.
    /// </summary>
    internal static unsafe std.LibraryIterator* InitLibraryIterator(std.LibraryIterator* iterator, VaultFileSystem.VaultProjectLibrary** _Parg, std._Container_base0* _Pvector) {
        *(VaultFileSystem.VaultProjectLibrary***)iterator = _Parg;
        AdoptContainer((std._Iterator_base0*)iterator, (void*)_Pvector);
        return iterator;
    }
    /// <summary>
    /// The To…View and To…Buffer helpers reinterpret a record as its typed list or storage through
    /// the matching Cast helper; the address is unchanged and no data is read.
    /// </summary>
    internal static unsafe std.LibraryList* ToLibraryView(std.ProxyRecord* record) {
        std.LibraryList* result = CastToLibraryList((std.LibraryListBase*)record);
        return result;
    }
    internal static unsafe std.ServerVersionList* ToServerVersionView(std.BlockRecord* record) {
        std.ServerVersionList* result = CastToServerVersionList((std.ServerVersionListBase*)record);
        return result;
    }
    internal static unsafe std.StorageString* ToMyView(std.StringHolder* holder) {
        std.StorageString* result = CastToMy((std.StorageHolder*)holder);
        return result;
    }
    internal static unsafe std.StorageString* ToStorageView(std.StringHolder* holder) {
        std.StorageString* result = CastToMyAlt((std.StorageHolder*)holder);
        return result;
    }
    /// <summary>
    /// Returns storage without reading _Al; none of the string allocation helpers in this file
    /// reads the storage object, so there is nothing to copy.
    /// </summary>
    internal static unsafe std.StorageString* CopyAllocator(std.StorageString* storage, std.StorageString* _Al) {
        std.StorageString* result = storage;
        return result;
    }
    /// <summary>
    /// Assignment between storage objects likewise leaves storage unchanged and returns it.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.StorageString* AssignStorage(std.StorageString* storage, std.StorageString* source) {
        return storage;
    }
    internal static unsafe void ValidateFolderIterator(std.FolderMappingIterator* iterator, std.FolderMappingIterator* _Right) {
    }
    /// <summary>
    /// Reinterprets the record as a folder-mapping list through CastToFolderList.
    /// </summary>
    internal static unsafe std.FolderMappingList* ToFolderBuffer(std.XrefRecord* record) {
        std.FolderMappingList* result = CastToFolderList((std.FolderMappingListBase*)record);
        return result;
    }
    /// <summary>
    /// Frees a folder-mapping buffer as _Count × 32 bytes, so 4 mappings release 128 bytes. The
    /// count must equal the capacity the buffer was allocated with. No element is destroyed here;
    /// that happens separately beforehand.
    /// </summary>
    internal static unsafe void DeallocateFolderMappings(std.FolderMappingList* list, VaultFileSystem.VaultProjectFolderMapping* _Ptr, ulong _Count) {
        DeallocateBytes((void*)_Ptr, _Count * 32ul);
    }
    internal static unsafe void ValidateLibraryIterator(std.LibraryIterator* iterator, std.LibraryIterator* _Right) {
    }
    internal static unsafe std.LibraryList* CastToLibraryList(std.LibraryListBase* list) {
        std.LibraryList* result = (std.LibraryList*)list;
        return result;
    }
    /// <summary>
    /// Frees a buffer of library pointers as _Count × 8 bytes; the libraries those pointers refer
    /// to are not touched.
    /// </summary>
    internal static unsafe void DeallocateLibraryPointers(std.LibraryList* list, VaultFileSystem.VaultProjectLibrary** _Ptr, ulong _Count) {
        DeallocateBytes((void*)_Ptr, _Count * 8ul);
    }
    internal static unsafe std.ServerVersionList* CastToServerVersionList(std.ServerVersionListBase* list) {
        std.ServerVersionList* result = (std.ServerVersionList*)list;
        return result;
    }
    /// <summary>
    /// Frees a file-version buffer as _Count × 496 bytes, the same per-object size
    /// DeleteFileVersion uses; 3 versions release 1488 bytes.
    /// </summary>
    internal static unsafe void DeallocateFileVersions(std.ServerVersionList* list, VaultFileSystem.CServerFileVersion* _Ptr, ulong _Count) {
        DeallocateBytes((void*)_Ptr, _Count * 496ul);
    }
    internal static unsafe std.StorageString* CastToMy(std.StorageHolder* holder) {
        std.StorageString* result = (std.StorageString*)holder;
        return result;
    }
    internal static unsafe std.StorageString* CastToMyAlt(std.StorageHolder* holder) {
        std.StorageString* result = (std.StorageString*)holder;
        return result;
    }
    /// <summary>
    /// Frees a buffer of string elements at 8 bytes each, matching the 8-byte slots the string
    /// construct helpers fill.
    /// </summary>
    internal static unsafe void DeallocateStrings(std.StorageString* storage, ATL.NativeStringBuffer* _Ptr, ulong _Count) {
        DeallocateBytes((void*)_Ptr, _Count * 8ul);
    }
    internal static unsafe std.FolderMappingList* CastToFolderList(std.FolderMappingListBase* list) {
        std.FolderMappingList* result = (std.FolderMappingList*)list;
        return result;
    }
    /// <summary>
    /// Sets its static GUID slot back to GUID_NULL. The ten ResetGuidSlot methods and the ten
    /// ResetGuidSlotAlt methods below write the same ten fields.
    /// </summary>
    internal static void ResetGuidSlot0() {
        GuidSlot0 = GUID_NULL;
    }
    internal static void ResetGuidSlot12() {
        GuidSlot12 = GUID_NULL;
    }
    internal static void ResetGuidSlot22() {
        GuidSlot22 = GUID_NULL;
    }
    internal static void ResetGuidSlot32() {
        GuidSlot32 = GUID_NULL;
    }
    internal static void ResetGuidSlot42() {
        GuidSlot42 = GUID_NULL;
    }
    internal static void ResetGuidSlot52() {
        GuidSlot52 = GUID_NULL;
    }
    internal static void ResetGuidSlot62() {
        GuidSlot62 = GUID_NULL;
    }
    internal static void ResetGuidSlot72() {
        GuidSlot72 = GUID_NULL;
    }
    internal static void ResetGuidSlot82() {
        GuidSlot82 = GUID_NULL;
    }
    internal static void ResetGuidSlot92() {
        GuidSlot92 = GUID_NULL;
    }
    /// <summary>
    /// Identity view: returns its argument unchanged, as do the other View… helpers in this file.
    /// </summary>
    internal static unsafe std.ValueHolder* ViewDqa(std.ValueHolder* _Val) {
        std.ValueHolder* result = _Val;
        return result;
    }
    internal static unsafe VaultFileSystem.VaultProjectFolderMapping* ViewFolderMapping(VaultFileSystem.VaultProjectFolderMapping* _Arg) {
        VaultFileSystem.VaultProjectFolderMapping* result = _Arg;
        return result;
    }
    /// <summary>
    /// Prepares an empty folder-mapping list: ViewAsBase returns the list unchanged, and
    /// InitValueHolder then initializes the same memory viewed as a ValueHolder. The tag argument
    /// only selects this overload.
    /// </summary>
    internal static unsafe std.FolderMappingListBase* InitEmptyFolderList(std.FolderMappingListBase* list, std._Zero_then_variadic_args_t tag) {
        ViewAsBase((std.FolderMappingList*)list);
        InitValueHolder((std.ValueHolder*)list);
        return list;
    }
    internal static unsafe ATL.NativeStringBuffer* ViewString(ATL.NativeStringBuffer* _Arg) {
        ATL.NativeStringBuffer* result = _Arg;
        return result;
    }
    internal static unsafe std.ValueView* ViewDqb(std.ValueView* _Val) {
        std.ValueView* result = _Val;
        return result;
    }
    /// <summary>
    /// Library elements are raw pointers, so destroying a range of them needs no per-element work.
    /// </summary>
    internal static unsafe void DestroyLibraryRange(VaultFileSystem.VaultProjectLibrary** _First, VaultFileSystem.VaultProjectLibrary** _Last, std.LibraryList* _Al) {
    }
    internal static unsafe VaultFileSystem.VaultProjectLibrary** ViewLibraryPointer(VaultFileSystem.VaultProjectLibrary** _Arg) {
        VaultFileSystem.VaultProjectLibrary** result = _Arg;
        return result;
    }
    /// <summary>
    /// Empty library list: the same pattern as InitEmptyFolderList, with InitValueView initializing
    /// the storage.
    /// </summary>
    internal static unsafe std.LibraryListBase* InitEmptyLibraryList(std.LibraryListBase* list, std._Zero_then_variadic_args_t tag) {
        ViewAsLibraryRange((std.LibraryList*)list);
        InitValueView((std.ValueView*)list);
        return list;
    }
    /// <summary>
    /// Empty file-version list: the same pattern, with InitValueGuard initializing the storage.
    /// </summary>
    internal static unsafe std.ServerVersionListBase* InitEmptyVersionList(std.ServerVersionListBase* list, std._Zero_then_variadic_args_t tag) {
        ViewAsVersionRange((std.ServerVersionList*)list);
        InitValueGuard((std.ValueGuard*)list);
        return list;
    }
    internal static unsafe std.StorageString* ViewStorage(std.StorageString* _Arg) {
        std.StorageString* result = _Arg;
        return result;
    }
    /// <summary>
    /// Returns the old value of *_Val and writes the 8-byte value of *_New_val into it. The read
    /// happens before the write, so the old value survives: with *_Val = A and *_New_val = B, A is
    /// returned, *_Val becomes B and *_New_val stays B.
    /// </summary>
    internal static unsafe ATL.NativeStringBuffer* ExchangePointer(ATL.NativeStringBuffer** _Val, void** _New_val) {
        ATL.NativeStringBuffer* result;
        ATL.NativeStringBuffer* previous = *_Val;
        *(long*)_Val = *(long*)_New_val;
        result = previous;
        return result;
    }
    /// <summary>
    /// Builds the storage base from three pointers, first, last and end, each read through
    /// ViewPointerRef. The ViewMy call's result is not used.
    /// </summary>
    internal static unsafe std.StorageHolder* ConstructTriple(std.StorageHolder* holder, std._One_then_variadic_args_t tag, std.StorageString* _Val1, ATL.NativeStringBuffer** first, ATL.NativeStringBuffer** last, ATL.NativeStringBuffer** end) {
        ViewMy(_Val1);
        InitStorageBase((std.StorageBase*)holder, *ViewPointerRef(first), *ViewPointerRef(last), *ViewPointerRef(end));
        return holder;
    }
    /// <summary>
    /// Builds the storage base with no initial pointers; _Val1 is only passed through ViewMy.
    /// </summary>
    internal static unsafe std.StorageHolder* ConstructFromValue(std.StorageHolder* holder, std._One_then_variadic_args_t tag, std.StorageString* _Val1) {
        ViewMy(_Val1);
        InitStorageBase((std.StorageBase*)holder);
        return holder;
    }
    /// <summary>
    /// Default construction: GetStorage returns the holder unchanged, then InitStorageBase
    /// initializes it.
    /// </summary>
    internal static unsafe std.StorageHolder* ConstructDefault(std.StorageHolder* holder, std._Zero_then_variadic_args_t tag) {
        GetStorage((std.StorageString*)holder);
        InitStorageBase((std.StorageBase*)holder);
        return holder;
    }
    /// <summary>
    /// The guard's first field points to a string holder. When that field is non-zero the holder is
    /// reset through TidyString; when it is zero nothing happens, which lets a cleared guard be
    /// released safely.
    /// </summary>
    internal static unsafe void ReleaseIfSet(std.ReleaseGuard* guard) {
        if (*(long*)guard != 0L) {
            TidyString(*(std.StringHolder**)guard);
        }
    }
    internal static unsafe std.FolderMappingList* ViewAsBase(std.FolderMappingList* list) {
        return list;
    }
    internal static unsafe std.LibraryList* ViewAsLibraryRange(std.LibraryList* list) {
        return list;
    }
    internal static unsafe std.ServerVersionList* ViewAsVersionRange(std.ServerVersionList* list) {
        return list;
    }
    /// <summary>
    /// Assigning a range of string elements needs no work at this level.
    /// </summary>
    internal static unsafe void NoOpAssignRange(std.StringHolder* holder, ATL.NativeStringBuffer* first, ATL.NativeStringBuffer* last) {
    }
    /// <summary>
    /// Rejects a capacity above GetStringLimit through ThrowLengthError before any reallocation; a
    /// capacity equal to the limit is accepted and passed to ReallocateString.
    /// </summary>
    internal static unsafe void ReserveString(std.StringHolder* holder, ulong _Newcapacity) {
        if (_Newcapacity > GetStringLimit(holder)) {
            ThrowLengthError();
        }
        ReallocateString(holder, _Newcapacity);
    }
    internal static unsafe std.StorageString* GetStorage(std.StorageString* storage) {
        return storage;
    }
    /// <summary>
    /// Fixed at 2305843009213693951 = 2^61 − 1, the largest count of 8-byte elements whose byte
    /// size, 2^64 − 8, still fits in a ulong.
    /// </summary>
    internal static unsafe ulong GetStringMaxSize(std.StorageString* storage) {
        ulong result = 2305843009213693951ul;
        return result;
    }
    /// <summary>
    /// Allocates raw, unconstructed memory; the byte count comes from
    /// GetMaxAllocationCount(_Count), and elements are built later by the construct helpers.
    /// </summary>
    internal static unsafe ATL.NativeStringBuffer* AllocateStrings(std.StorageString* storage, ulong _Count) {
        ATL.NativeStringBuffer* result = (ATL.NativeStringBuffer*)AllocateBytes(GetMaxAllocationCount(_Count));
        return result;
    }
    internal static unsafe void ConstructStringElement(std.StorageString* allocator, ATL.NativeStringBuffer* _Ptr, ATL.NativeStringBuffer* source) {
        ConstructNativeString((ATL.NativeStringBuffer*)@new(8ul, ToVoidPointer(_Ptr)), ForwardFaArg(source));
    }
    internal static unsafe ATL.NativeStringBuffer* ViewPointer(ATL.NativeStringBuffer* _Ptr) {
        ATL.NativeStringBuffer* result = _Ptr;
        return result;
    }
    internal static unsafe std.StorageString* ViewMy(std.StorageString* _Arg) {
        std.StorageString* result = _Arg;
        return result;
    }
    internal static unsafe ATL.NativeStringBuffer** ViewPointerRef(ATL.NativeStringBuffer** _Arg) {
        ATL.NativeStringBuffer** result = _Arg;
        return result;
    }
    internal static unsafe ATL.NativeStringBuffer** ViewPointerRefAlt(ATL.NativeStringBuffer** _Arg) {
        ATL.NativeStringBuffer** result = _Arg;
        return result;
    }
    /// <summary>
    /// Reads the element the iterator slot points at; no null or range check.
    /// </summary>
    internal static unsafe ATL.NativeStringBuffer* DereferenceStringIterator(ATL.NativeStringBuffer** _It) {
        ATL.NativeStringBuffer* result = *_It;
        return result;
    }
    internal static unsafe VaultFileSystem.VaultProjectFolderMapping* ViewFolderMappingPointer(VaultFileSystem.VaultProjectFolderMapping* _Ptr) {
        VaultFileSystem.VaultProjectFolderMapping* result = _Ptr;
        return result;
    }
    internal static unsafe VaultFileSystem.CServerFileVersion* ViewFileVersion(VaultFileSystem.CServerFileVersion* _Ptr) {
        VaultFileSystem.CServerFileVersion* result = _Ptr;
        return result;
    }
    /// <summary>
    /// Passes flags 0, so DeleteFileVersion releases the version's contents but does not free its
    /// 496 bytes. That memory belongs to the list buffer, which DeallocateFileVersions frees later.
    /// </summary>
    internal static unsafe void DestroyFileVersion(std.ServerVersionList* allocator, VaultFileSystem.CServerFileVersion* _Ptr) {
        DeleteFileVersion(_Ptr, 0u);
    }
    /// <summary>
    /// Passes flags 0 to DestroyAtlBlock for the element at _Ptr; the slot's memory stays with the
    /// buffer.
    /// </summary>
    internal static unsafe void DestroyString(std.StorageString* allocator, ATL.NativeStringBuffer* _Ptr) {
        DestroyAtlBlock(_Ptr, 0u);
    }
    /// <summary>
    /// Always calls ReleaseFileVersion first. Bit 0 of flags then decides whether the 496-byte
    /// object itself is deleted: 1 frees it, 0 leaves the memory in place. The same pointer is
    /// returned either way, so after flag 1 it no longer refers to live memory.
    /// </summary>
    internal static unsafe void* DeleteFileVersion(VaultFileSystem.CServerFileVersion* version, uint flags) {
        ReleaseFileVersion(version);
        if ((flags & 1u) != 0u) {
            delete((void*)version, 496ul);
        }
        void* result = (void*)version;
        return result;
    }
    /// <summary>
    /// Folder-range assignment at this level needs no work.
    /// </summary>
    internal static unsafe void NoOpFolderRange(std.XrefRecord* record, VaultFileSystem.VaultProjectFolderMapping* first, VaultFileSystem.VaultProjectFolderMapping* last) {
    }
    /// <summary>
    /// Grows capacity by half, up to the limit and to at least _Newsize. The guard tests capacity
    /// &gt; limit − capacity/2, which means capacity × 1.5 would pass the limit, without computing
    /// a sum that could overflow. Examples: capacity 10 with _Newsize 11 gives 15; with _Newsize 20
    /// it gives 20; capacity 0 gives _Newsize.
    /// </summary>
    internal static unsafe ulong GrowFolderMappingCapacity(std.XrefRecord* record, ulong _Newsize) {
        ulong capacity = GetFolderMappingCapacity(record);
        ulong limit = GetFolderMappingLimit(record);
        if (capacity > limit - capacity / 2ul) {
            return limit;
        }
        ulong grown = capacity + capacity / 2ul;
        return grown < _Newsize ? _Newsize : grown;
    }
    /// <summary>
    /// Allocates raw memory for _Count folder mappings; the byte count comes from
    /// GetFolderMappingAllocationSize.
    /// </summary>
    internal static unsafe VaultFileSystem.VaultProjectFolderMapping* AllocateFolderMappings(std.FolderMappingList* list, ulong _Count) {
        VaultFileSystem.VaultProjectFolderMapping* result = (VaultFileSystem.VaultProjectFolderMapping*)AllocateBytes(GetFolderMappingAllocationSize(_Count));
        return result;
    }
    internal static unsafe void NoOpLibraryRange(std.ProxyRecord* record, VaultFileSystem.VaultProjectLibrary** first, VaultFileSystem.VaultProjectLibrary** last) {
    }
    /// <summary>
    /// Same growth rule as GrowFolderMappingCapacity, using the library capacity and limit.
    /// </summary>
    internal static unsafe ulong GrowLibraryCapacity(std.ProxyRecord* record, ulong _Newsize) {
        ulong capacity = GetLibraryCapacity(record);
        ulong limit = GetLibraryLimit(record);
        if (capacity > limit - capacity / 2ul) {
            return limit;
        }
        ulong grown = capacity + capacity / 2ul;
        return grown < _Newsize ? _Newsize : grown;
    }
    /// <summary>
    /// Allocates raw library-pointer storage through GetMaxAllocationCount, the same sizing helper
    /// AllocateStrings uses for its 8-byte elements.
    /// </summary>
    internal static unsafe VaultFileSystem.VaultProjectLibrary** AllocateLibraries(std.LibraryList* list, ulong _Count) {
        VaultFileSystem.VaultProjectLibrary** result = (VaultFileSystem.VaultProjectLibrary**)AllocateBytes(GetMaxAllocationCount(_Count));
        return result;
    }
    /// <summary>
    /// Same growth rule again, using the string capacity and limit. With capacity 8 and a limit far
    /// above it, _Newsize 9 gives 12.
    /// </summary>
    internal static unsafe ulong GrowStringCapacity(std.StringHolder* holder, ulong _Newsize) {
        ulong capacity = GetStringCapacity(holder);
        ulong limit = GetStringLimit(holder);
        if (capacity > limit - capacity / 2ul) {
            return limit;
        }
        ulong grown = capacity + capacity / 2ul;
        return grown < _Newsize ? _Newsize : grown;
    }
    internal static unsafe std.FolderMappingList* ToFolderMappingBuffer(std.XrefRecord* record) {
        std.FolderMappingList* result = CastToFolderBuffer((std.FolderMappingListBase*)record);
        return result;
    }
    /// <summary>
    /// Fixed at 576460752303423487 = 2^59 − 1, the largest count of 32-byte mappings whose byte
    /// size, 2^64 − 32, fits in a ulong.
    /// </summary>
    internal static unsafe ulong GetFolderMappingMaxSize(std.FolderMappingList* list) {
        ulong result = 576460752303423487ul;
        return result;
    }
    internal static unsafe std.LibraryList* ToLibraryBuffer(std.ProxyRecord* record) {
        std.LibraryList* result = CastToLibraryBuffer((std.LibraryListBase*)record);
        return result;
    }
    /// <summary>
    /// Same bound as GetStringMaxSize, since library elements are also 8 bytes.
    /// </summary>
    internal static unsafe ulong GetLibraryMaxSize(std.LibraryList* list) {
        ulong result = 2305843009213693951ul;
        return result;
    }
    internal static unsafe std.FolderMappingList* CastToFolderBuffer(std.FolderMappingListBase* list) {
        std.FolderMappingList* result = (std.FolderMappingList*)list;
        return result;
    }
    internal static unsafe std.LibraryList* CastToLibraryBuffer(std.LibraryListBase* list) {
        std.LibraryList* result = (std.LibraryList*)list;
        return result;
    }
    /// <summary>
    /// Copies source into the 32-byte slot at _Ptr through CopyFolderMapping.
    /// ConstructFolderMappingFrom and ConstructFolderMappingCopy do the same and differ only in the
    /// identity view applied to source.
    /// </summary>
    internal static unsafe void ConstructFolderMapping(std.FolderMappingList* allocator, VaultFileSystem.VaultProjectFolderMapping* _Ptr, VaultFileSystem.VaultProjectFolderMapping* source) {
        CopyFolderMapping((VaultFileSystem.VaultProjectFolderMapping*)@new(32ul, ToVoidPointer(_Ptr)), ViewFolderMapping(source));
    }
    internal static unsafe VaultFileSystem.VaultProjectFolderMapping* DereferenceFolderIterator(VaultFileSystem.VaultProjectFolderMapping** _It) {
        VaultFileSystem.VaultProjectFolderMapping* result = *_It;
        return result;
    }
    /// <summary>
    /// Copies the 8-byte library pointer value into the slot, so both slots then refer to the same
    /// library object, which is not copied. ConstructLibraryAt and ConstructLibraryCopy work the
    /// same way.
    /// </summary>
    internal static unsafe void ConstructLibrary(VaultFileSystem.VaultProjectLibrary** _Obj, VaultFileSystem.VaultProjectLibrary** source) {
        *(long*)@new(8ul, ToVoidLibrary(ViewLibraryRef(_Obj))) = *(long*)ViewLibraryPointer(source);
    }
    internal static unsafe VaultFileSystem.VaultProjectLibrary** ViewLibraryAddress(VaultFileSystem.VaultProjectLibrary** _Ptr) {
        VaultFileSystem.VaultProjectLibrary** result = _Ptr;
        return result;
    }
    internal static unsafe void ConstructLibraryAt(std.LibraryList* allocator, VaultFileSystem.VaultProjectLibrary** _Ptr, VaultFileSystem.VaultProjectLibrary** source) {
        *(long*)@new(8ul, ToVoidLibrary(_Ptr)) = *(long*)ViewLibraryPointer(source);
    }
    internal static unsafe VaultFileSystem.VaultProjectLibrary** DereferenceLibraryIterator(VaultFileSystem.VaultProjectLibrary*** _It) {
        VaultFileSystem.VaultProjectLibrary** result = *_It;
        return result;
    }
    internal static unsafe void ConstructStringAt(std.StorageString* allocator, ATL.NativeStringBuffer* _Ptr, ATL.NativeStringBuffer* source) {
        ConstructNativeString((ATL.NativeStringBuffer*)@new(8ul, ToVoidPointer(_Ptr)), ForwardFaArgAlt(source));
    }
    internal static unsafe void* ToVoidPointer(VaultFileSystem.VaultProjectFolderMapping* _It) {
        void* result = (void*)_It;
        return result;
    }
    internal static unsafe VaultFileSystem.VaultProjectFolderMapping* ViewFolderMappingAlt(VaultFileSystem.VaultProjectFolderMapping* _Arg) {
        VaultFileSystem.VaultProjectFolderMapping* result = _Arg;
        return result;
    }
    internal static unsafe VaultFileSystem.VaultProjectLibrary** ViewLibraryRef(VaultFileSystem.VaultProjectLibrary** _Val) {
        VaultFileSystem.VaultProjectLibrary** result = _Val;
        return result;
    }
    internal static unsafe void* ToVoidLibrary(VaultFileSystem.VaultProjectLibrary** _It) {
        void* result = (void*)_It;
        return result;
    }
    internal static unsafe VaultFileSystem.VaultProjectLibrary** ViewLibraryAlt(VaultFileSystem.VaultProjectLibrary** _Arg) {
        VaultFileSystem.VaultProjectLibrary** result = _Arg;
        return result;
    }
    internal static unsafe VaultFileSystem.VaultProjectLibrary** DereferenceLibraryRef(VaultFileSystem.VaultProjectLibrary*** _Val) {
        VaultFileSystem.VaultProjectLibrary** result = *_Val;
        return result;
    }
    internal static unsafe void ConstructStringFromSource(std.StorageString* allocator, ATL.NativeStringBuffer* _Ptr, ATL.NativeStringBuffer* source) {
        ConstructNativeString((ATL.NativeStringBuffer*)@new(8ul, ToVoidPointer(_Ptr)), ForwardStringSource(source));
    }
    internal static unsafe VaultFileSystem.VaultProjectFolderMapping* ViewFolderMappingRef(VaultFileSystem.VaultProjectFolderMapping* _Arg) {
        VaultFileSystem.VaultProjectFolderMapping* result = _Arg;
        return result;
    }
    internal static unsafe void ConstructFolderMappingFrom(std.FolderMappingList* allocator, VaultFileSystem.VaultProjectFolderMapping* _Ptr, VaultFileSystem.VaultProjectFolderMapping* source) {
        CopyFolderMapping((VaultFileSystem.VaultProjectFolderMapping*)@new(32ul, ToVoidPointer(_Ptr)), ViewFolderMappingRef(source));
    }
    internal static unsafe VaultFileSystem.VaultProjectFolderMapping* ViewFolderMappingValue(VaultFileSystem.VaultProjectFolderMapping* _Arg) {
        VaultFileSystem.VaultProjectFolderMapping* result = _Arg;
        return result;
    }
    internal static unsafe void ConstructFolderMappingCopy(std.FolderMappingList* allocator, VaultFileSystem.VaultProjectFolderMapping* _Ptr, VaultFileSystem.VaultProjectFolderMapping* source) {
        CopyFolderMapping((VaultFileSystem.VaultProjectFolderMapping*)@new(32ul, ToVoidPointer(_Ptr)), ViewFolderMappingValue(source));
    }
    internal static unsafe VaultFileSystem.VaultProjectLibrary** ViewLibraryValue(VaultFileSystem.VaultProjectLibrary** _Arg) {
        VaultFileSystem.VaultProjectLibrary** result = _Arg;
        return result;
    }
    internal static unsafe void ConstructLibraryCopy(std.LibraryList* allocator, VaultFileSystem.VaultProjectLibrary** _Ptr, VaultFileSystem.VaultProjectLibrary** source) {
        *(long*)@new(8ul, ToVoidLibrary(_Ptr)) = *(long*)ViewLibraryValue(source);
    }
    /// <summary>
    /// Calls a method on the project through IDispatch with a fixed dispatch ID and no result
    /// buffer, and returns the HRESULT from _com_dispatch_raw_method for the caller to check.
    /// </summary>
    internal static unsafe int InvokeDesignProjectMethod(Inventor.DesignProject* project) {
        int result = _com_dispatch_raw_method((IDispatch*)project, 50379012, 1, 0, 0L, 0L);
        return result;
    }
    /// <summary>
    /// A null pPSrc leaves the wrapper holding zero and allocates nothing. Otherwise SysAllocString
    /// copies the text into a new BSTR; if that returns null, ThrowHResult is raised. Any BSTR the
    /// wrapper held before is overwritten here, not freed.
    /// </summary>
    internal static unsafe ATL.BstrWrapper* AssignBstrFromString(ATL.BstrWrapper* bstr, char* pSrc) {
        if (pSrc == null) {
            *(long*)bstr = 0L;
        } else {
            *(long*)bstr = (long)SysAllocString(pSrc);
            if (IsBstrNull(bstr)) {
                ThrowHResult(-2147024882);
            }
        }
        return bstr;
    }
    /// <summary>
    /// Returns the raw BSTR pointer without copying; it stays valid only while the wrapper keeps
    /// it.
    /// </summary>
    internal static unsafe char* GetBstrPointer(ATL.BstrWrapper* bstr) {
        char* result = *(char**)bstr;
        return result;
    }
    /// <summary>
    /// Reads an interface from the manager through IDispatch into *_result and returns the call's
    /// HRESULT; *_result is meaningful only when that HRESULT reports success.
    /// </summary>
    internal static unsafe int GetDesignProject(Inventor.DesignProjectManager* manager, Inventor.DesignProject** _result) {
        int result = _com_dispatch_raw_method((IDispatch*)manager, 50401026, 2, 9, (void*)_result, 0L);
        return result;
    }
    /// <summary>
    /// The same pattern on the server: the manager interface is written into *_result, and the
    /// HRESULT is returned.
    /// </summary>
    internal static unsafe int GetProjectManager(Inventor.ApprenticeServer* server, Inventor.DesignProjectManager** _result) {
        int result = _com_dispatch_raw_method((IDispatch*)server, 50341163, 2, 9, (void*)_result, 0L);
        return result;
    }
    /// <summary>
    /// Stores pInterface in the handle and calls AddReference only when fAddRef is true; with false
    /// the handle adopts a reference the caller already holds. Any previous pointer is overwritten,
    /// not released.
    /// </summary>
    internal static unsafe ComHandle* AssignFileLocations(ComHandle* handle, Inventor.FileLocations* pInterface, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool fAddRef) {
        *(Inventor.FileLocations**)handle = pInterface;
        if (fAddRef) {
            AddReference(handle);
        }
        return handle;
    }
    /// <summary>
    /// A zero first byte in the status means success; any other value means failure.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsErrorStatusOk(VaultFileSystem.ErrorStatus* status) {
        int ok;
        if (*(byte*)status == 0) {
            ok = 1;
        } else {
            ok = 0;
        }
        bool result = ok != 0;
        return result;
    }
    /// <summary>
    /// Placement forms: delete does nothing and PlacementNew returns _Where, ignoring size, so no
    /// memory is allocated or freed.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place, PlacementTags.__clr_placement_new_t tag) {
    }
    internal static unsafe void* PlacementNew(ulong size, void* _Where, PlacementTags.__clr_placement_new_t tag) {
        void* result = _Where;
        return result;
    }
    internal static unsafe void ReleaseHandle(ComHandle* handle) {
        ReleaseInterface(handle);
    }
    /// <summary>
    /// Alternate set of resets that clear the same ten GUID slots as the ResetGuidSlot methods
    /// above.
    /// </summary>
    internal static void ResetGuidSlotAlt0() {
        GuidSlot0 = GUID_NULL;
    }
    internal static void ResetGuidSlotAlt1() {
        GuidSlot12 = GUID_NULL;
    }
    internal static void ResetGuidSlotAlt2() {
        GuidSlot22 = GUID_NULL;
    }
    internal static void ResetGuidSlotAlt3() {
        GuidSlot32 = GUID_NULL;
    }
    internal static void ResetGuidSlotAlt4() {
        GuidSlot42 = GUID_NULL;
    }
    internal static void ResetGuidSlotAlt5() {
        GuidSlot52 = GUID_NULL;
    }
    internal static void ResetGuidSlotAlt6() {
        GuidSlot62 = GUID_NULL;
    }
    internal static void ResetGuidSlotAlt7() {
        GuidSlot72 = GUID_NULL;
    }
    internal static void ResetGuidSlotAlt8() {
        GuidSlot82 = GUID_NULL;
    }
    internal static void ResetGuidSlotAlt9() {
        GuidSlot92 = GUID_NULL;
    }
    internal static unsafe void delete(void* pointer, void* place, PlacementTagsAlt.__clr_placement_new_t tag) {
    }
    internal static unsafe void* PlacementNew(ulong size, void* _Where, PlacementTagsAlt.__clr_placement_new_t tag) {
        void* result = _Where;
        return result;
    }
    internal static unsafe void* PlacementNew(ulong size, void* _Where, PlacementTagsExtra.__clr_placement_new_t tag) {
        void* result = _Where;
        return result;
    }
    /// <summary>
    /// The wrapper points to a shared data block. CastToCharPointers exposes that block's first 8
    /// bytes, which are read as the BSTR's character pointer; a null wrapper gives a null pointer.
    /// </summary>
    internal static unsafe char* GetBstrChars(BstrWrapper* bstr) {
        long chars;
        if (*(long*)bstr != 0L) {
            chars = *(long*)CastToCharPointers(*(BstrWrapper.Data_t**)bstr);
        } else {
            chars = 0L;
        }
        return (char*)chars;
    }
    /// <summary>
    /// Equality goes through CompareBstr, so a null wrapper and one holding an empty string compare
    /// as equal.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool BstrEquals(BstrWrapper* bstr, BstrWrapper* str) {
        int equal;
        if (CompareBstr(bstr, str) == 0) {
            equal = 1;
        } else {
            equal = 0;
        }
        bool result = equal != 0;
        return result;
    }
    /// <summary>
    /// A null wrapper has length 0; otherwise the length comes from the data block through
    /// GetDataLength.
    /// </summary>
    internal static unsafe uint GetBstrLength(BstrWrapper* bstr) {
        uint length;
        if (*(long*)bstr != 0L) {
            length = GetDataLength(*(BstrWrapper.Data_t**)bstr);
        } else {
            length = 0u;
        }
        return length;
    }
    /// <summary>
    /// Orders two wrappers. Identical pointers, including two nulls, give 0. A null side counts as
    /// an empty string: null against an empty string gives 0, null first against text gives −1, and
    /// text against null gives 1. Only when both sides hold data does CompareData decide.
    /// </summary>
    internal static unsafe int CompareBstr(BstrWrapper* bstr, BstrWrapper* str) {
        if (*(long*)bstr == *(long*)str) {
            return 0;
        }
        if (*(long*)bstr == 0L) {
            return GetBstrLength(str) == 0u ? 0 : -1;
        }
        if (*(long*)str == 0L) {
            return GetBstrLength(bstr) == 0u ? 0 : 1;
        }
        return CompareData(*(BstrWrapper.Data_t**)bstr, *(BstrWrapper.Data_t**)str);
    }
    /// <summary>
    /// The data block's first field is the BSTR; SysStringLen gives its character count, and a null
    /// BSTR gives 0.
    /// </summary>
    internal static unsafe uint GetDataLength(BstrWrapper.Data_t* data) {
        uint length;
        if (*(long*)data != 0L) {
            length = SysStringLen(*(char**)data);
        } else {
            length = 0u;
        }
        return length;
    }
    /// <summary>
    /// Fetches the Knowledge Vault context first, then asks it for the services object.
    /// </summary>
    internal static unsafe Connectivity.Web.Services.Unmanaged.Services* GetKnowledgeVaultServices() {
        Connectivity.Web.Services.Unmanaged.Services* services;
        Connectivity.Web.Services.Unmanaged.KnowledgeVaultContext* context = GetKnowledgeVaultContext();
        services = GetServicesFromContext(context);
        return services;
    }
    /// <summary>
    /// The implement's first 8 bytes form a DwfHandle, and FreeDwfHandle frees the GCHandle stored
    /// there.
    /// </summary>
    internal static unsafe void ReleaseDwfImplement(DWFPublishUtil.DWFImplement* implement) {
        FreeDwfHandle((DwfHandle*)implement);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsDwfImplementNull(DWFPublishUtil.DWFImplement* implement) {
        bool result = false;
        return result;
    }
    /// <summary>
    /// The util's first field points to the implement. When it is non-null, DestroyDwfImplement
    /// with flag 1 frees both the GCHandle and the 8-byte implement. The field is then zeroed, so a
    /// second call sees null and does nothing.
    /// </summary>
    internal static unsafe void ReleaseDwfPublisher(DWFPublishUtil* util) {
        DWFPublishUtil.DWFImplement* implement = *(DWFPublishUtil.DWFImplement**)util;
        void* destroyed;
        if (implement != null) {
            destroyed = DestroyDwfImplement(implement, 1u);
        } else {
            destroyed = null;
        }
        *(long*)util = 0L;
    }
    /// <summary>
    /// Always frees the implement's GCHandle; bit 0 of flags then decides whether the 8-byte
    /// implement is deleted. The pointer returned is the same one that was passed in.
    /// </summary>
    internal static unsafe void* DestroyDwfImplement(DWFPublishUtil.DWFImplement* implement, uint flags) {
        ReleaseDwfImplement(implement);
        if ((flags & 1u) != 0u) {
            delete((void*)implement, 8ul);
        }
        void* result = (void*)implement;
        return result;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsDwfImplementEmpty(DWFPublishUtil* util) {
        bool result = IsDwfImplementNull(*(DWFPublishUtil.DWFImplement**)util);
        return result;
    }
    /// <summary>
    /// Passes the stored implement pointer to DwfImplementHasPublisher as is, with no null check
    /// here.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasDwfPublisher(DWFPublishUtil* util) {
        bool result = DwfImplementHasPublisher(*(DWFPublishUtil.DWFImplement**)util);
        return result;
    }
    /// <summary>
    /// The handle's 8 bytes are a GCHandle stored as an IntPtr. Converting it back and reading
    /// Target yields the managed publisher, which is null until SetDwfPublisher runs. The handle
    /// must come from AllocateDwfHandle and must not have been freed yet.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe DWFGenerator.DWFPublisher GetDwfPublisher(DwfHandle* handle) {
        DWFGenerator.DWFPublisher publisher;
        System.IntPtr pointer = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        publisher = (DWFGenerator.DWFPublisher)gcHandle.Target;
        return publisher;
    }
    /// <summary>
    /// Although GCHandle is a struct, its Target setter writes to the runtime's handle slot, so
    /// setting it on this local copy changes the target for every holder of the same handle; the
    /// handle value itself stays the same.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe DwfHandle* SetDwfPublisher(DwfHandle* handle, DWFGenerator.DWFPublisher t) {
        System.IntPtr pointer = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Target = (object)t;
        return handle;
    }
    /// <summary>
    /// Frees the GCHandle so its target can be collected, then zeroes the slot so the freed value
    /// is no longer held.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeDwfHandle(DwfHandle* handle) {
        System.IntPtr pointer = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Free();
        *(long*)handle = 0L;
    }
    /// <summary>
    /// Allocates a normal GCHandle with a null target and stores its IntPtr as a 64-bit value. A
    /// normal handle keeps whatever target it is given alive until it is freed, so each allocation
    /// needs one matching FreeDwfHandle. Any previous value in the slot is overwritten.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe DwfHandle* AllocateDwfHandle(DwfHandle* handle) {
        System.IntPtr pointer = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(long*)handle = pointer.ToInt64();
        return handle;
    }
    /// <summary>
    /// The first collection queues unreachable objects that have finalizers,
    /// WaitForPendingFinalizers blocks until those finalizers have run, and the second collection
    /// reclaims the objects they released. The whole call blocks the calling thread.
    /// </summary>
    internal static void CollectGarbage() {
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
    }
    /// <summary>
    /// Reads the paid-Vault flag from the active Vault connection.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasPaidVaultInstalled() {
        bool installed = Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.IsPaiedForVaultInstalled;
        return installed;
    }
    /// <summary>
    /// Copies both native strings into managed strings. An empty search string becomes null, so
    /// RedirectHelp receives no search term instead of an empty one.
    /// </summary>
    internal static unsafe void ShowHelpTopic(ATL.NativeStringBuffer* helpId, ATL.NativeStringBuffer* searchString) {
        string topic = new string(GetStringPointer((ATL.KjString*)helpId));
        string search;
        if (IsStringEmpty((ATL.KjString*)searchString)) {
            search = null;
        } else {
            search = new string(GetStringPointer((ATL.KjString*)searchString));
        }
        Connectivity.Common.HelpManager.Instance.RedirectHelp(topic, search);
    }
    /// <summary>
    /// Reads the active connection once into a local, so the null check and the property read use
    /// the same object; with no connection the result is false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsVaultProfessionalActive() {
        Autodesk.DataManagement.Addin.Vault.DataController connection = Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection;
        if ((object)connection == null) {
            return false;
        }
        return connection.IsVaultProfessionalInstalled;
    }
}
