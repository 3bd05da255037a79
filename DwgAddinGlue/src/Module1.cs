/*
 * Gives managed code a set of static helpers for working over native memory, plus entry points
 * into the Vault add-in framework. The low-level half covers several kinds of helper. Forwarders
 * and casts return their argument unchanged. Placement constructors either copy an 8-byte pointer
 * value into a slot or hand the slot to a per-type routine. Byte-size functions guard against
 * overflow and feed AllocateAligned, and deallocators are paired with them. There is also BSTR
 * reference and copy handling, and destructor chains that end at a shared base call. Element sizes
 * must match between construction, allocation and release: 32 bytes for GenericElement, 48 for
 * QueueJob and the handle types, and 40 for ResultNode. The other half is managed: Initialize
 * subscribes the connection handler and initialises the framework before Startup, Login and
 * Logout, which report 0 on success and 1 otherwise.
 */
using System;

internal partial class Module1
{
    internal static unsafe ResultNode* FindEntry(NativeContainer* a, NativeStringBuffer* b)
    {
        // Passes lyo three values: the node pointer from GetMeListNodeConst, the 8-byte value
        // stored at GetMeListHead (read, not its address), and the key buffer unchanged; lyo's
        // result is returned as is.
        ResultNode* d = lyo((ResultNode*)GetMeListNodeConst(a), *(long*)GetMeListHead(a), ForwardStringBuffer(b));
        return d;
    }

    internal static unsafe NativeStringBuffer* ForwardStringBuffer(NativeStringBuffer* _Arg)
    {
        NativeStringBuffer* a = _Arg;
        return a;
    }

    internal static unsafe WriterNode* ForwardWriterNode(WriterNode* _Arg)
    {
        WriterNode* a = _Arg;
        return a;
    }

    internal static unsafe WideIterator* ForwardWideIterator(WideIterator* _Arg)
    {
        WideIterator* a = _Arg;
        return a;
    }

    internal static unsafe QueueFront** ForwardQueueFrontSlot(QueueFront** _Arg)
    {
        QueueFront** a = _Arg;
        return a;
    }

    /// <summary>
    /// Releases _Count QueueJob records of 48 bytes each, so 3 jobs hand mhk 144 bytes; the frame
    /// argument is not used.
    /// </summary>
    internal static unsafe void DeallocateQueueJobs(MemoryFrame* a, QueueJob* _Ptr, ulong _Count)
    {
        mhk((void*)_Ptr, _Count * 48UL);
    }

    internal static unsafe WindowWrapper* ForwardWindowWrapper(WindowWrapper* _Arg)
    {
        WindowWrapper* a = _Arg;
        return a;
    }

    internal static unsafe VectorUnit* ForwardVectorUnit(VectorUnit* _Arg)
    {
        VectorUnit* a = _Arg;
        return a;
    }

    internal static unsafe void ConstructWideIterator(MemoryFrame* __unnamed000, WideIterator* _Ptr, WideIterator* a)
    {
        // ConstructAt returns _Ptr itself, so lys receives the destination slot, sized 16 bytes,
        // and the source iterator.
        lys((WideIterator*)ConstructAt(16UL, WideIteratorToVoid(_Ptr)), ForwardWideIterator(a));
    }

    /// <summary>
    /// ConstructAt returns its address unchanged, so this just copies the 8-byte pointer value held
    /// in a into the slot _Obj.
    /// </summary>
    internal static unsafe void ConstructQueueJobSlot(QueueJob** _Obj, QueueJob** a)
    {
        *(long*)ConstructAt(8UL, ToVoidFromQj(ForwardQjSlot(_Obj))) = *(long*)ForwardQueueJobSlot(a);
    }

    /// <summary>
    /// Swaps in the new pointer and returns the old one: the previous value is read before the
    /// 8-byte overwrite, which would otherwise lose it.
    /// </summary>
    internal static unsafe QueueJob* ExchangeQueueJob(QueueJob** _Val, void** _New_val)
    {
        QueueJob* a;
        QueueJob* b = *_Val;
        *(long*)_Val = *(long*)_New_val;
        a = b;
        return a;
    }

    /// <summary>
    /// Each UnorderedHandle occupies 48 bytes, so the byte count handed to mhk is _Count * 48.
    /// </summary>
    internal static unsafe void DeallocateUnorderedHandles(ListJob* a, UnorderedHandle* _Ptr, ulong _Count)
    {
        mhk((void*)_Ptr, _Count * 48UL);
    }

    /// <summary>
    /// MapHandle records are also 48 bytes each; the ListUnit argument plays no part in the size.
    /// </summary>
    internal static unsafe void DeallocateMapHandles(ListUnit* a, MapHandle* _Ptr, ulong _Count)
    {
        mhk((void*)_Ptr, _Count * 48UL);
    }

    /// <summary>
    /// ResultNode records are 40 bytes each, so 5 nodes release 200 bytes.
    /// </summary>
    internal static unsafe void DeallocateResultNodes(ListWrapper* a, ResultNode* _Ptr, ulong _Count)
    {
        mhk((void*)_Ptr, _Count * 40UL);
    }

    internal static unsafe void ConstructUnorderedHandleSlot(UnorderedHandle** _Obj, UnorderedHandle** a)
    {
        *(long*)ConstructAt(8UL, ToVoidFromUh(ForwardUhSlot(_Obj))) = *(long*)ForwardUnorderedHandleSlot(a);
    }

    /// <summary>
    /// Hands the 16-byte destination slot and the source unit to lzv, which does the actual
    /// construction.
    /// </summary>
    internal static unsafe void ConstructVectorUnit(ListUnit* __unnamed000, VectorUnit* _Ptr, VectorUnit* a)
    {
        lzv((VectorUnit*)ConstructAt(16UL, VectorUnitToVoid(_Ptr)), ForwardVectorUnit(a));
    }

    internal static unsafe void ConstructMapHandleSlot(MapHandle** _Obj, MapHandle** a)
    {
        *(long*)ConstructAt(8UL, ToVoidFromMh(ForwardMhSlot(_Obj))) = *(long*)ForwardMapHandleSlot(a);
    }

    /// <summary>
    /// The string buffer slot is 8 bytes; prd receives the destination and the unchanged source
    /// pointer.
    /// </summary>
    internal static unsafe void ConstructStringBuffer(ListWrapper* __unnamed000, NativeStringBuffer* _Ptr, NativeStringBuffer* a)
    {
        prd((NativeStringBuffer*)ConstructAt(8UL, ToVoidPointer(_Ptr)), ForwardStringBuffer(a));
    }

    internal static unsafe void ConstructResultNodeSlot(ResultNode** _Obj, ResultNode** a)
    {
        *(long*)ConstructAt(8UL, ToVoidFromRs(ForwardRsSlot(_Obj))) = *(long*)ForwardResultNodeSlot(a);
    }

    internal static unsafe void* WideIteratorToVoid(WideIterator* _It)
    {
        void* a = (void*)_It;
        return a;
    }

    internal static unsafe QueueJob** ForwardQueueJobSlot(QueueJob** _Arg)
    {
        QueueJob** a = _Arg;
        return a;
    }

    /// <summary>
    /// Same read-then-overwrite order as ExchangeQueueJob, for ResultNode slots; the caller gets
    /// back the pointer that was replaced.
    /// </summary>
    internal static unsafe ResultNode* ExchangeResultNode(ResultNode** _Val, void** _New_val)
    {
        ResultNode* a;
        ResultNode* b = *_Val;
        *(long*)_Val = *(long*)_New_val;
        a = b;
        return a;
    }

    /// <summary>
    /// Returns the MapHandle pointer that was in the slot before the new 8-byte value was written.
    /// </summary>
    internal static unsafe MapHandle* ExchangeMapHandle(MapHandle** _Val, void** _New_val)
    {
        MapHandle* a;
        MapHandle* b = *_Val;
        *(long*)_Val = *(long*)_New_val;
        a = b;
        return a;
    }

    /// <summary>
    /// Returns the UnorderedHandle pointer the slot held before the new value replaced it.
    /// </summary>
    internal static unsafe UnorderedHandle* ExchangeUnorderedHandle(UnorderedHandle** _Val, void** _New_val)
    {
        UnorderedHandle* a;
        UnorderedHandle* b = *_Val;
        *(long*)_Val = *(long*)_New_val;
        a = b;
        return a;
    }

    internal static unsafe void* WindowWrapperToVoid(WindowWrapper* _It)
    {
        void* a = (void*)_It;
        return a;
    }

    internal static unsafe UnorderedHandle** ForwardUnorderedHandleSlot(UnorderedHandle** _Arg)
    {
        UnorderedHandle** a = _Arg;
        return a;
    }

    internal static unsafe void* VectorUnitToVoid(VectorUnit* _It)
    {
        void* a = (void*)_It;
        return a;
    }

    internal static unsafe MapHandle** ForwardMapHandleSlot(MapHandle** _Arg)
    {
        MapHandle** a = _Arg;
        return a;
    }

    internal static unsafe ResultNode** ForwardResultNodeSlot(ResultNode** _Arg)
    {
        ResultNode** a = _Arg;
        return a;
    }

    /// <summary>
    /// Compares _Count 16-bit characters with wmemcmp; a negative, zero or positive result orders
    /// _First1 before, equal to or after _First2.
    /// </summary>
    internal static unsafe int CompareChars(char* _First1, char* _First2, ulong _Count)
    {
        int a = wmemcmp(_First1, _First2, _Count);
        return a;
    }

    internal static unsafe GenericElement* ForwardElement(GenericElement* _Arg)
    {
        GenericElement* a = _Arg;
        return a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe UkKey* AssignUkKey(UkKey* a, UkKey* A_0)
    {
        return a;
    }

    internal static unsafe bool* ForwardBool(bool* _Arg)
    {
        bool* a = _Arg;
        return a;
    }

    /// <summary>
    /// Converts an element count to bytes at 128 bytes per element. The bound is ulong.MaxValue /
    /// 128, so any larger count calls mfo before the multiply can wrap; for example 4 elements give
    /// 512 bytes.
    /// </summary>
    internal static ulong GetByteCount128(ulong _Count)
    {
        ulong a;
        bool d = true;
        ulong b = 144115188075855871UL;
        if (d && _Count > b)
        {
            mfo();
        }
        a = _Count * 128UL;
        return a;
    }

    internal static unsafe std._One_then_variadic_args_t* ForwardOneThenVariadic(std._One_then_variadic_args_t* _Arg)
    {
        std._One_then_variadic_args_t* a = _Arg;
        return a;
    }

    internal static unsafe std._Zero_then_variadic_args_t* ForwardZeroThenVariadic(std._Zero_then_variadic_args_t* _Arg)
    {
        std._Zero_then_variadic_args_t* a = _Arg;
        return a;
    }

    /// <summary>
    /// Takes a count of 16-bit characters, so _N = 5 copies 10 bytes; the destination pointer is
    /// returned.
    /// </summary>
    internal static unsafe char* wmemcpy(char* _S1, char* _S2, ulong _N)
    {
        char* a = (char*)CopyMemory((void*)_S1, (void*)_S2, _N * 2UL);
        return a;
    }

    /// <summary>
    /// Allocates a zero-filled copy of a null-terminated wide string. The length is taken with
    /// wcslen plus one so the terminator comes along: for three characters, b is 4 and calloc gets
    /// 4 units of 2 bytes. A null allocation result goes to pqs before any copy.
    /// </summary>
    internal static unsafe char* DuplicateString(char* _Ptr)
    {
        char* a;
        ulong b = wcslen(_Ptr) + 1UL;
        a = (char*)calloc(b, 2UL);
        if (a == null)
        {
            pqs();
        }
        wmemcpy(a, _Ptr, b);
        char* d = a;
        return d;
    }

    /// <summary>
    /// Applies GetCodePage to _Value - 1 and adds 1 to the result; for _Value 0 the subtraction
    /// wraps to ulong.MaxValue.
    /// </summary>
    internal static uint ComputeShift(ulong _Value)
    {
        uint a = (uint)GetCodePage(_Value - 1UL) + 1U;
        return a;
    }

    internal static unsafe GenericElement* MoveElement(GenericElement* _Val)
    {
        GenericElement* a = _Val;
        return a;
    }

    /// <summary>
    /// Range errors are torn down through the runtime_error path, which ends at mfl on the
    /// exception base.
    /// </summary>
    internal static unsafe void DestroyRangeError(std.range_error* a)
    {
        DestroyRuntimeError((std.runtime_error*)a);
    }

    internal static unsafe void AdoptIterator(std._Iterator_base0* a, void* A_0)
    {
    }

    internal static unsafe void DestroyBadCast(std.bad_cast* a)
    {
        mfl((std.exception*)a);
    }

    internal static unsafe AllocatorAam* CopyAllocatorAam(AllocatorAam* a, AllocatorAam* _Al)
    {
        AllocatorAam* b = a;
        return b;
    }

    /// <summary>
    /// The failure type unwinds through system_error, then the inner system error, then
    /// runtime_error, and each step only casts and delegates.
    /// </summary>
    internal static unsafe void DestroyIosFailure(std.ios_base.failure* a)
    {
        DestroySystemError((std.system_error*)a);
    }

    internal static unsafe void DestroySystemError(std.system_error* a)
    {
        DestroyInnerSystemError((std._System_error*)a);
    }

    internal static unsafe void DestroyInnerSystemError(std._System_error* a)
    {
        DestroyRuntimeError((std.runtime_error*)a);
    }

    internal static unsafe void DestroyRuntimeError(std.runtime_error* a)
    {
        mfl((std.exception*)a);
    }

    internal static unsafe AllocatorAam* ForwardAllocatorAam(AllocatorAam* _Arg)
    {
        AllocatorAam* a = _Arg;
        return a;
    }

    /// <summary>
    /// The allocator argument is only forwarded and discarded; the node itself is set up by mck.
    /// </summary>
    internal static unsafe AbsNode* ConstructAbsNode(AbsNode* a, std._One_then_variadic_args_t __unnamed000, AllocatorAam* _Val1)
    {
        ForwardAllocatorAam(_Val1);
        mck((AanNode*)a);
        return a;
    }

    /// <summary>
    /// Reports the largest ulong as the limit, matching GetByteCount1, which performs no overflow
    /// check.
    /// </summary>
    internal static unsafe ulong GetAamMaxSize(AllocatorAam* A_0)
    {
        ulong a = 18446744073709551615UL;
        return a;
    }

    /// <summary>
    /// The allocator is the node's own address reinterpreted, so the allocator and the node share a
    /// pointer.
    /// </summary>
    internal static unsafe AllocatorAam* GetAbsAllocator(AbsNode* a)
    {
        AllocatorAam* b = (AllocatorAam*)a;
        return b;
    }

    internal static unsafe AllocatorAam* GetGfAllocator(GfNode* a)
    {
        AllocatorAam* b = GetAbsAllocator((AbsNode*)a);
        return b;
    }

    internal static ulong GetByteCount1(ulong _Count)
    {
        ulong a;
        a = _Count;
        return a;
    }

    /// <summary>
    /// One byte per element, so the count goes to AllocateAligned unchanged.
    /// </summary>
    internal static unsafe sbyte* AllocateBytes(AllocatorAam* a, ulong _Count)
    {
        sbyte* b = (sbyte*)AllocateAligned(GetByteCount1(_Count));
        return b;
    }

    internal static unsafe sbyte* CopyBytes(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        CopyMemory((void*)_First1, (void*)_First2, _Count);
        sbyte* a = _First1;
        return a;
    }

    internal static unsafe void* BytePointerToVoid(sbyte** _It)
    {
        void* a = (void*)_It;
        return a;
    }

    internal static unsafe sbyte** AddressOfBytePointer(sbyte** _Val)
    {
        sbyte** a = _Val;
        return a;
    }

    internal static unsafe sbyte** ForwardBytePointer(sbyte** _Arg)
    {
        sbyte** a = _Arg;
        return a;
    }

    /// <summary>
    /// Copies the 8-byte pointer value from a into the slot _Obj; ConstructAt adds no offset.
    /// </summary>
    internal static unsafe void ConstructBytePointer(sbyte** _Obj, sbyte** a)
    {
        *(long*)ConstructAt(8UL, BytePointerToVoid(AddressOfBytePointer(_Obj))) = *(long*)ForwardBytePointer(a);
    }

    /// <summary>
    /// Passes mcc a fixed 64-bit seed and the characters as bytes, so _Count characters become
    /// _Count * 2 bytes; for example 3 characters feed 6 bytes.
    /// </summary>
    internal static unsafe ulong HashChars(char* _First, ulong _Count)
    {
        ulong a = mcc(14695981039346656037UL, (byte*)_First, _Count * 2UL);
        return a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe AbxString* AssignAbxString(AbxString* a, AbxString* lp)
    {
        // Hands mce the 8-byte value stored at lp, not the lp pointer itself.
        mce((AbwString*)a, *(long*)lp);
        return a;
    }

    /// <summary>
    /// Disposing a stringdispid only frees the BSTR at its start through SysFreeString.
    /// </summary>
    internal static unsafe void DestroyStringDispId(ATL.CComTypeInfoHolder.stringdispid* a)
    {
        FreeComBstr((BstrWrapper*)a);
    }

    /// <summary>
    /// Zeroes the first 8 bytes, the same layout as QtBxty, IiNode, JqNode, AfdNode and RbObject.
    /// </summary>
    internal static unsafe AanBxty* InitAanBxty(AanBxty* a)
    {
        *(long*)a = 0L;
        return a;
    }

    internal static unsafe void DestroyDgObject(DgObject* a)
    {
        mcl(a);
    }

    internal static unsafe AllocRef* InitAllocRef(AllocRef* a)
    {
        return a;
    }

    /// <summary>
    /// InitAllocRef does nothing, so all real setup of the holder happens in meb.
    /// </summary>
    internal static unsafe AllocRefHolder* ConstructAllocRefHolder(AllocRefHolder* a, std._Zero_then_variadic_args_t A_0)
    {
        InitAllocRef((AllocRef*)a);
        meb((StringHolder2*)a);
        return a;
    }

    /// <summary>
    /// Picks where the characters live. When mgz reports true, the first 8 bytes hold a pointer to
    /// the text and that pointer is returned. Otherwise the node's own bytes are the buffer and the
    /// node address is returned.
    /// </summary>
    internal static unsafe char* GetQtBuffer(QtNode* a)
    {
        char* b = (char*)a;
        if (mgz(a))
        {
            b = UnfancyChars((char*)*(long*)a);
        }
        char* d = b;
        return d;
    }

    /// <summary>
    /// memmove is used so overlapping source and destination ranges copy correctly; the count is in
    /// characters, so 4 characters move 8 bytes.
    /// </summary>
    internal static unsafe char* MoveChars(char* _First1, char* _First2, ulong _Count)
    {
        memmove((void*)_First1, (void*)_First2, _Count * 2UL);
        char* a = _First1;
        return a;
    }

    internal static ulong ConvertLength(ulong _Len)
    {
        ulong a = _Len;
        return a;
    }

    internal static unsafe ulong GetStringLength(char* _First)
    {
        ulong a = wcslen(_First);
        return a;
    }

    /// <summary>
    /// Measures the null-terminated text with wcslen, leaving out the terminator, and passes the
    /// pointer and length to mcw.
    /// </summary>
    internal static unsafe GenericElement* AssignString(GenericElement* a, char* _Ptr)
    {
        GenericElement* b = mcw(a, _Ptr, ConvertLength(GetStringLength(_Ptr)));
        return b;
    }

    internal static unsafe OfNode* InitOfNode(OfNode* a)
    {
        return a;
    }

    /// <summary>
    /// OfNode initialisation is empty, so mgf on the QtNode view sets up the node.
    /// </summary>
    internal static unsafe AajNode* ConstructAajNode(AajNode* a, std._Zero_then_variadic_args_t A_0)
    {
        InitOfNode((OfNode*)a);
        mgf((QtNode*)a);
        return a;
    }

    internal static unsafe void DestroyAanBxty(AanBxty* a)
    {
    }

    internal static unsafe void DestroyAanNode(AanNode* a)
    {
        DestroyAanBxty((AanBxty*)a);
    }

    internal static unsafe void DestroyAbsNode(AbsNode* a)
    {
        DestroyAanNode((AanNode*)a);
    }

    internal static unsafe AllocatorAam* GetAbsAllocatorConst(AbsNode* a)
    {
        AllocatorAam* b = (AllocatorAam*)a;
        return b;
    }

    internal static unsafe AllocatorAam* GetGfAllocatorConst(GfNode* a)
    {
        AllocatorAam* b = GetAbsAllocatorConst((AbsNode*)a);
        return b;
    }

    internal static unsafe sbyte* UnfancyBytes(sbyte* _Ptr)
    {
        sbyte* a = _Ptr;
        return a;
    }

    /// <summary>
    /// Same pattern as GetQtBuffer for byte data: if mdf is true the stored 8-byte pointer is the
    /// buffer, otherwise the node itself is.
    /// </summary>
    internal static unsafe sbyte* GetAanBuffer(AanNode* a)
    {
        sbyte* b = (sbyte*)a;
        if (mdf(a))
        {
            b = UnfancyBytes((sbyte*)*(long*)a);
        }
        sbyte* d = b;
        return d;
    }

    /// <summary>
    /// A zero data pointer means the wrapper holds no string, and then no reference is added.
    /// </summary>
    internal static unsafe void AddRefBstr(BstrWrapper* a)
    {
        if (*(long*)a != 0L)
        {
            mdi((BstrWrapper.Data_t*)*(long*)a);
        }
    }

    /// <summary>
    /// Shares the source's data pointer and then adds a reference, so both wrappers hold one count
    /// each. The previous value of the target is released first.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe BstrWrapper* AssignBstr(BstrWrapper* a, BstrWrapper* s)
    {
        // The source pointer is captured and its count raised before the target is freed. With a
        // and s the same wrapper, the count goes up and then down, so the data survives the
        // self-assignment.
        long p = *(long*)s;
        AddRefBstr((BstrWrapper*)s);
        FreeBstr((BstrWrapper*)a);
        *(long*)a = p;
        return a;
    }

    internal static unsafe void DestroyBstrData(BstrWrapper.Data_t* a)
    {
        mdl(a);
    }

    /// <summary>
    /// The destructor always runs; bit 0 of A_0 also frees the 24-byte block. DestroyBstrData skips
    /// the free, so it suits objects whose storage is owned elsewhere.
    /// </summary>
    internal static unsafe void* DeleteBstrData(BstrWrapper.Data_t* a, uint A_0)
    {
        DestroyBstrData((BstrWrapper.Data_t*)a);
        if ((A_0 & 1U) != 0U)
        {
            delete((void*)a, 24UL);
        }
        void* b = (void*)a;
        return b;
    }

    /// <summary>
    /// Drops one reference through mdo and zeroes the slot, so calling it again, as DestroyBstr
    /// may, does nothing.
    /// </summary>
    internal static unsafe void FreeBstr(BstrWrapper* a)
    {
        if (*(long*)a != 0L)
        {
            mdo((BstrWrapper.Data_t*)*(long*)a);
            *(long*)a = 0L;
        }
    }

    internal static unsafe void DestroyBstr(BstrWrapper* a)
    {
        FreeBstr((BstrWrapper*)a);
    }

    internal static unsafe void DestroyRbObject(RbObject* a)
    {
        mds(a);
    }

    /// <summary>
    /// Frees the stored BSTR but leaves the old value in the slot; AssignComBstr overwrites it
    /// right after this call.
    /// </summary>
    internal static unsafe void FreeComBstr(BstrWrapper* a)
    {
        SysFreeString(*(long*)a);
    }

    /// <summary>
    /// Builds an independent copy with the source's full byte length, so embedded nulls and odd
    /// byte counts survive. A source with a zero pointer yields null.
    /// </summary>
    internal static unsafe char* CopyComBstr(BstrWrapper* a)
    {
        char* b;
        if (IsComBstrEmpty(a))
        {
            b = null;
        }
        else if (*(long*)a != 0L)
        {
            b = SysAllocStringByteLen((char*)*(long*)a, SysStringByteLen((char*)*(long*)a));
        }
        else
        {
            b = SysAllocStringByteLen(null, 0U);
        }
        return b;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsComBstrEmpty(BstrWrapper* a)
    {
        bool b = *(long*)a == 0L;
        return b;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe BstrWrapper* AssignComBstr(BstrWrapper* a, BstrWrapper* src)
    {
        // The copy is made before the target is freed, so assigning a wrapper to itself still
        // works.
        char* copy = CopyComBstr(src);
        FreeComBstr(a);
        *(long*)a = (long)copy;
        // A non-empty source that produced an empty copy means SysAllocStringByteLen failed; that
        // HRESULT is routed by ThrowHResult to the memory exception.
        if (!IsComBstrEmpty(src) && IsComBstrEmpty(a))
        {
            ThrowHResult(-2147024882);
        }
        BstrWrapper* b = a;
        return b;
    }

    internal static unsafe char* GetElementText(GenericElement* a)
    {
        char* b = GetQtBufferConst((QtNode*)a);
        return b;
    }

    internal static unsafe ATL.IAtlStringMgr* GetStringManager()
    {
        ATL.IAtlStringMgr* a = AfxGetStringManager();
        return a;
    }

    internal static unsafe void PlacementDelete(void* A_0, void* A_1, y.__clr_placement_new_t A_2)
    {
    }

    /// <summary>
    /// Returns the given address; size and tag are ignored.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, y.__clr_placement_new_t __unnamed002)
    {
        void* a = _Where;
        return a;
    }

    internal static unsafe AllocRef* ForwardAllocRef(AllocRef* _Arg)
    {
        AllocRef* a = _Arg;
        return a;
    }

    /// <summary>
    /// As with ConstructAbsNode, the allocator argument is discarded and meb does the setup.
    /// </summary>
    internal static unsafe AllocRefHolder* ConstructAllocRefHolderWith(AllocRefHolder* a, std._One_then_variadic_args_t __unnamed000, AllocRef* _Val1)
    {
        ForwardAllocRef(_Val1);
        meb((StringHolder2*)a);
        return a;
    }

    internal static unsafe AllocRef* CopyAllocRef(AllocRef* a, AllocRef* _Al)
    {
        AllocRef* b = a;
        return b;
    }

    /// <summary>
    /// Equals ulong.MaxValue / 32, the same limit GetByteCount32 enforces for 32-byte elements.
    /// </summary>
    internal static unsafe ulong GetAllocRefMaxSize(AllocRef* A_0)
    {
        ulong a = 576460752303423487UL;
        return a;
    }

    internal static unsafe AllocRef* GetHolderAllocator(AllocRefHolder* a)
    {
        AllocRef* b = (AllocRef*)a;
        return b;
    }

    internal static unsafe AllocRef* GetMeshAllocator(MeshRecord* a)
    {
        AllocRef* b = GetHolderAllocator((AllocRefHolder*)a);
        return b;
    }

    /// <summary>
    /// Converts a count of 32-byte elements to bytes. Counts above ulong.MaxValue / 32 call mfo, so
    /// the product stays in range; for example 200 elements give 6400 bytes.
    /// </summary>
    internal static ulong GetByteCount32(ulong _Count)
    {
        ulong a;
        bool d = true;
        ulong b = 576460752303423487UL;
        if (d && _Count > b)
        {
            mfo();
        }
        a = _Count * 32UL;
        return a;
    }

    /// <summary>
    /// Element storage comes from AllocateAligned with a checked byte size; 200 elements ask for
    /// 6400 bytes and take the large-block path.
    /// </summary>
    internal static unsafe GenericElement* AllocateElements(AllocRef* a, ulong _Count)
    {
        GenericElement* b = (GenericElement*)AllocateAligned(GetByteCount32(_Count));
        return b;
    }

    /// <summary>
    /// Calls mei when the requested capacity exceeds the limit from meh; mel is then called with
    /// the same capacity.
    /// </summary>
    internal static unsafe void ReserveMesh(MeshRecord* a, ulong _Newcapacity)
    {
        if (_Newcapacity > meh(a))
        {
            mei();
        }
        mel(a, _Newcapacity);
    }

    /// <summary>
    /// The first 8 bytes hold a MeshRecord pointer, and mhm is only called when that pointer is
    /// non-zero.
    /// </summary>
    internal static unsafe void ReleaseAdwNode(AdwNode* a)
    {
        if (*(long*)a != 0L)
        {
            mhm((MeshRecord*)*(long*)a);
        }
    }

    internal static unsafe GenericElement* DereferenceElement(GenericElement** _It)
    {
        GenericElement* a = *_It;
        return a;
    }

    internal static unsafe void* ElementToVoid(GenericElement* _It)
    {
        void* a = (void*)_It;
        return a;
    }

    internal static unsafe OfNode* CopyOfNode(OfNode* a, OfNode* _Al)
    {
        OfNode* b = a;
        return b;
    }

    internal static unsafe std._Fake_proxy_ptr_impl* ConstructFakeProxy(std._Fake_proxy_ptr_impl* a, std._Fake_allocator* A_0, std._Container_base0* A_1)
    {
        return a;
    }

    internal static unsafe char* GetQtBufferConst(QtNode* a)
    {
        char* b = (char*)a;
        if (mgz(a))
        {
            b = UnfancyChars((char*)*(long*)a);
        }
        char* d = b;
        return d;
    }

    /// <summary>
    /// Matches the bound in GetByteCount2: half of ulong.MaxValue, so doubling a count at this
    /// limit still fits.
    /// </summary>
    internal static unsafe ulong GetOfMaxSize(OfNode* A_0)
    {
        ulong a = 9223372036854775807UL;
        return a;
    }

    internal static unsafe OfNode* GetAajAllocator(AajNode* a)
    {
        OfNode* b = (OfNode*)a;
        return b;
    }

    internal static unsafe OfNode* GetElementAllocator(GenericElement* a)
    {
        OfNode* b = GetAajAllocator((AajNode*)a);
        return b;
    }

    /// <summary>
    /// Both values are compared as unsigned, and _Right wins only when strictly larger, so ties
    /// return _Left: for 7 and 7 the left pointer comes back.
    /// </summary>
    internal static unsafe ulong* MaxOf(ulong* _Left, ulong* _Right)
    {
        ulong* b;
        if ((ulong)(*(long*)_Left) < (ulong)(*(long*)_Right))
        {
            b = _Right;
        }
        else
        {
            b = _Left;
        }
        ulong* a = b;
        return a;
    }

    /// <summary>
    /// _Right is chosen only when strictly smaller, so equal values again return _Left.
    /// </summary>
    internal static unsafe ulong* MinOf(ulong* _Left, ulong* _Right)
    {
        ulong* b;
        if ((ulong)(*(long*)_Right) < (ulong)(*(long*)_Left))
        {
            b = _Right;
        }
        else
        {
            b = _Left;
        }
        ulong* a = b;
        return a;
    }

    internal static long GetMaxDifference()
    {
        long a = 9223372036854775807L;
        return a;
    }

    internal static unsafe void* AllocateSmall(ulong _Bytes)
    {
        void* a = AllocateMemory2(_Bytes);
        return a;
    }

    /// <summary>
    /// Requests of 4096 bytes or more go to mfb, smaller non-zero requests to AllocateSmall, and a
    /// zero request returns null without allocating. For example 6400 bytes take the first path and
    /// 64 bytes the second.
    /// </summary>
    internal static unsafe void* AllocateAligned(ulong _Bytes)
    {
        void* a;
        if (_Bytes >= 4096UL)
        {
            a = mfb(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            a = AllocateSmall(_Bytes);
        }
        else
        {
            a = null;
        }
        return a;
    }

    internal static unsafe void DestroyBadArrayNewLength(std.bad_array_new_length* a)
    {
        DestroyBadAlloc((std.bad_alloc*)a);
    }

    internal static unsafe void DestroyBadAlloc(std.bad_alloc* a)
    {
        mfl((std.exception*)a);
    }

    /// <summary>
    /// Counts above long.MaxValue call mfo; otherwise each 16-bit character needs 2 bytes, so 10
    /// characters give 20.
    /// </summary>
    internal static ulong GetByteCount2(ulong _Count)
    {
        ulong a;
        bool d = true;
        ulong b = 9223372036854775807UL;
        if (d && _Count > b)
        {
            mfo();
        }
        a = _Count * 2UL;
        return a;
    }

    internal static unsafe char* AllocateChars(OfNode* a, ulong _Count)
    {
        char* b = (char*)AllocateAligned(GetByteCount2(_Count));
        return b;
    }

    internal static unsafe char** ForwardCharPointer(char** _Arg)
    {
        char** a = _Arg;
        return a;
    }

    internal static unsafe void ConstructCharPointer(char** _Obj, char** a)
    {
        *(long*)ConstructAt(8UL, CharPointerToVoid(AddressOfCharPointer(_Obj))) = *(long*)ForwardCharPointer(a);
    }

    internal static unsafe char* UnfancyChars(char* _Ptr)
    {
        char* a = _Ptr;
        return a;
    }

    /// <summary>
    /// Elements are 32 bytes; mcz builds the new element in the slot from the source element.
    /// </summary>
    internal static unsafe void ConstructElement(AllocRef* __unnamed000, GenericElement* _Ptr, GenericElement* a)
    {
        mcz((GenericElement*)ConstructAt(32UL, ElementToVoid(_Ptr)), ForwardElementArg(a));
    }

    internal static unsafe GenericElement* ForwardElementArg(GenericElement* _Arg)
    {
        GenericElement* a = _Arg;
        return a;
    }

    internal static unsafe GenericElement** ForwardElementSlot(GenericElement** _Arg)
    {
        GenericElement** a = _Arg;
        return a;
    }

    internal static unsafe void DestroyFakeProxy(std._Fake_proxy_ptr_impl* a)
    {
    }

    internal static unsafe OfNode* ForwardOfNode(OfNode* _Arg)
    {
        OfNode* a = _Arg;
        return a;
    }

    internal static unsafe QtBxty* InitQtBxty(QtBxty* a)
    {
        *(long*)a = 0L;
        return a;
    }

    internal static unsafe AajNode* ConstructAajNodeWith(AajNode* a, std._One_then_variadic_args_t __unnamed000, OfNode* _Val1)
    {
        ForwardOfNode(_Val1);
        mgf((QtNode*)a);
        return a;
    }

    internal static unsafe OfNode* ForwardOfNodeArg(OfNode* _Arg)
    {
        OfNode* a = _Arg;
        return a;
    }

    internal static unsafe void AllocateProxy(std._Container_base0* a, std._Fake_allocator* A_0)
    {
    }

    internal static unsafe QtNode* AddressOfQt(QtNode* _Val)
    {
        QtNode* a = _Val;
        return a;
    }

    internal static unsafe QtNode* AddressOfQtRight(QtNode* _Val)
    {
        QtNode* a = _Val;
        return a;
    }

    /// <summary>
    /// Copies exactly 32 raw bytes, the element size used by ConstructElement, DeleteElement and
    /// DeallocateElements.
    /// </summary>
    internal static unsafe void CopyElementBytes(GenericElement* a, GenericElement* _Right)
    {
        byte* d = (byte*)AddressOfQt((QtNode*)a);
        byte* h = (byte*)AddressOfQtRight((QtNode*)_Right);
        CopyMemory((void*)d, (void*)h, 32UL);
    }

    /// <summary>
    /// Returns _Where unchanged; _Size does not affect the result.
    /// </summary>
    internal static unsafe void* ConstructAt(ulong _Size, void* _Where)
    {
        void* a = _Where;
        return a;
    }

    internal static unsafe void* CharPointerToVoid(char** _It)
    {
        void* a = (void*)_It;
        return a;
    }

    internal static unsafe char** AddressOfCharPointer(char** _Val)
    {
        char** a = _Val;
        return a;
    }

    internal static unsafe char** ForwardCharPointerArg(char** _Arg)
    {
        char** a = _Arg;
        return a;
    }

    internal static unsafe void ConstructCharPointerFrom(char** _Obj, char** a)
    {
        *(long*)ConstructAt(8UL, CharPointerToVoid(AddressOfCharPointer(_Obj))) = *(long*)ForwardCharPointerArg(a);
    }

    internal static unsafe void SwapProxy(std._Container_base0* a, std._Container_base0* A_0)
    {
    }

    internal static unsafe void SwapElementProxy(GenericElement* a, GenericElement* _Right)
    {
        SwapProxy((std._Container_base0*)a, (std._Container_base0*)_Right);
    }

    internal static unsafe char* CopyChars(char* _First1, char* _First2, ulong _Count)
    {
        CopyMemory((void*)_First1, (void*)_First2, _Count * 2UL);
        char* a = _First1;
        return a;
    }

    /// <summary>
    /// The 32 bytes are copied into a before _Right is passed to mgt, so the data is captured
    /// before mgt runs.
    /// </summary>
    internal static unsafe void TakeElement(GenericElement* a, GenericElement* _Right)
    {
        CopyElementBytes(a, _Right);
        mgt(_Right);
    }

    internal static unsafe AllocRef* GetHolderAllocatorConst(AllocRefHolder* a)
    {
        AllocRef* b = (AllocRef*)a;
        return b;
    }

    internal static unsafe AllocRef* GetMeshAllocatorConst(MeshRecord* a)
    {
        AllocRef* b = GetHolderAllocatorConst((AllocRefHolder*)a);
        return b;
    }

    internal static unsafe void DestroyQtBxty(QtBxty* a)
    {
    }

    internal static unsafe void DestroyQtNode(QtNode* a)
    {
        DestroyQtBxty((QtBxty*)a);
    }

    internal static unsafe void DestroyAajNode(AajNode* a)
    {
        DestroyQtNode((QtNode*)a);
    }

    internal static unsafe void OrphanAll(std._Container_base0* a)
    {
    }

    internal static unsafe OfNode* GetAajAllocatorConst(AajNode* a)
    {
        OfNode* b = (OfNode*)a;
        return b;
    }

    internal static unsafe OfNode* GetElementAllocatorConst(GenericElement* a)
    {
        OfNode* b = GetAajAllocatorConst((AajNode*)a);
        return b;
    }

    internal static unsafe void DestroyCharPointer(char** _Obj)
    {
    }

    /// <summary>
    /// Chars are 2 bytes, so releasing 10 characters hands mhk 20 bytes.
    /// </summary>
    internal static unsafe void DeallocateChars(OfNode* a, char* _Ptr, ulong _Count)
    {
        mhk((void*)_Ptr, _Count * 2UL);
    }

    /// <summary>
    /// Copies a single 16-bit character value.
    /// </summary>
    internal static unsafe void AssignChar(char* _Left, char* _Right)
    {
        *(ushort*)_Left = *(ushort*)_Right;
    }

    /// <summary>
    /// mhe always runs; when bit 0 of A_0 is set the 32-byte block is also released. DestroyElement
    /// passes 0, so it destroys in place and keeps the storage.
    /// </summary>
    internal static unsafe void* DeleteElement(GenericElement* a, uint A_0)
    {
        mhe((GenericElement*)a);
        if ((A_0 & 1U) != 0U)
        {
            delete((void*)a, 32UL);
        }
        void* b = (void*)a;
        return b;
    }

    internal static unsafe void DestroyElement(AllocRef* __unnamed000, GenericElement* _Ptr)
    {
        DeleteElement((GenericElement*)_Ptr, 0U);
    }

    internal static unsafe GenericElement* UnfancyElement(GenericElement* _Ptr)
    {
        GenericElement* a = _Ptr;
        return a;
    }

    /// <summary>
    /// Releases _Count elements of 32 bytes each, matching the size AllocateElements requested.
    /// </summary>
    internal static unsafe void DeallocateElements(AllocRef* a, GenericElement* _Ptr, ulong _Count)
    {
        mhk((void*)_Ptr, _Count * 32UL);
    }

    internal static unsafe void ReleaseMesh(MeshRecord* a)
    {
        mhm(a);
    }

    /// <summary>
    /// Only this one HRESULT value is sent to AfxThrowMemoryException; every other code becomes an
    /// OLE exception carrying hr.
    /// </summary>
    internal static void ThrowHResult(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        else
        {
            AfxThrowOleException(hr);
        }
    }

    internal static unsafe VaultContext* GetVaultContext()
    {
        // Returns the pointer held in lah.
        VaultContext* a = lah;
        return a;
    }

    internal static unsafe BoundingBox* ConstructBoundingBox(BoundingBox* a)
    {
        mii((IjNode*)a);
        return a;
    }

    /// <summary>
    /// Once a connection exists, the native knowledge vault context is wrapped in an IntPtr and
    /// bound to the active Vault connection. After that, ReleaseInventorVault receives the value
    /// from lap.
    /// </summary>
    internal static unsafe void OnConnectionEstablished(object sender, EventArgs e)
    {
        Connectivity.Web.Services.Unmanaged.KnowledgeVaultContext* context_ptr = GetKnowledgeVaultContext();
        IntPtr context = new IntPtr((void*)context_ptr);
        Connectivity.Common.SharedLib.MarshalUtilities.KnowledgeVaultContext_Set(
            context,
            Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.Connection
        );
        ReleaseInventorVault(lap());
    }

    /// <summary>
    /// Resolves assemblies that the default probe cannot find by looking next to the executing
    /// assembly. A request for "Foo, Culture=neutral" keeps only the simple name and looks for
    /// Foo.dll there. A null or empty name, an empty location or a missing file leaves the result
    /// null.
    /// </summary>
    internal static System.Reflection.Assembly LoadFromCurrentFolder(object sender, ResolveEventArgs args)
    {
        System.Reflection.Assembly assembly = null;

        if (args != null && !string.IsNullOrEmpty(args.Name))
        {
            System.Reflection.AssemblyName name = new System.Reflection.AssemblyName(args.Name);
            string fileName = name.Name;
            if (!string.IsNullOrEmpty(fileName))
            {
                fileName += ".dll";
                System.Reflection.Assembly currentAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                string assemblyPath = currentAssembly.Location;
                if (!string.IsNullOrEmpty(assemblyPath))
                {
                    string path = System.IO.Path.GetDirectoryName(assemblyPath);
                    string fullPath = System.IO.Path.Combine(path, fileName);
                    if (System.IO.File.Exists(fullPath))
                    {
                        assembly = System.Reflection.Assembly.LoadFrom(fullPath);
                    }
                }
            }
        }

        return assembly;
    }

    /// <summary>
    /// Always marks the login as not automatic; silent mode is the inverse of interactive, so an
    /// interactive login is never silent.
    /// </summary>
    internal static Autodesk.DataManagement.Addin.Workflow.Login CreateLoginWorkflow(Autodesk.DataManagement.Addin.Framework.Currency.IConnectInfo connectInfo, bool interactive)
    {
        Autodesk.DataManagement.Addin.Workflow.Login loginWorkflow = null;
        Autodesk.DataManagement.Addin.Framework.Currency.ConnectParam connectParam = new Autodesk.DataManagement.Addin.Framework.Currency.ConnectParam();
        connectParam.ConnectInfo = connectInfo;
        connectParam.IsAuto = false;
        connectParam.IsSilent = !interactive;
        Autodesk.DataManagement.Addin.Workflow.LoginDataProvider loginDataProvider = new Autodesk.DataManagement.Addin.Workflow.LoginDataProvider(connectParam);
        loginWorkflow = new Autodesk.DataManagement.Addin.Workflow.Login();
        loginWorkflow.DataProvider = loginDataProvider;
        loginWorkflow.Interactive = interactive;
        return loginWorkflow;
    }

    internal static unsafe void DestroyPointRecord(PointRecord* a)
    {
        ClearMeList((NativeContainer*)a);
    }

    /// <summary>
    /// Runs an interactive login with no connection info and no execution parameters; a successful
    /// Result maps to 0 and anything else to 1.
    /// </summary>
    internal static unsafe int Login(CIVComponentAPI* a)
    {
        Autodesk.DataManagement.Addin.Framework.Currency.Result result;
        Autodesk.DataManagement.Addin.Workflow.Login loginWorkflow = null;
        result = null;
        loginWorkflow = CreateLoginWorkflow(null, true);
        result = loginWorkflow.Execute((Autodesk.DataManagement.Addin.Framework.Currency.ExecutionParam)null);
        int d = result ? 0 : 1;
        return d;
    }

    /// <summary>
    /// Turns the framework Startup Result into 0 for success and 1 otherwise.
    /// </summary>
    internal static unsafe int Startup(CIVComponentAPI* a)
    {
        Autodesk.DataManagement.Addin.Framework.Currency.Result result;
        result = null;
        result = Autodesk.DataManagement.Addin.Workflow.Entry.Startup();
        int d = result ? 0 : 1;
        return d;
    }

    /// <summary>
    /// Logs out only when connected. The return value reflects the state afterwards: 0 means
    /// disconnected, and 1 means the connection is still active.
    /// </summary>
    internal static unsafe int Logout(CIVComponentAPI* a, bool interactive)
    {
        if (Autodesk.DataManagement.Addin.Framework.Entry.ActiveDataController.IsConnected)
        {
            Autodesk.DataManagement.Addin.Workflow.Entry.Logout(null, interactive);
        }
        int d = Autodesk.DataManagement.Addin.Framework.Entry.ActiveDataController.IsConnected ? 1 : 0;
        return d;
    }

    /// <summary>
    /// The option begins with a native string buffer, so destroying it means destroying that buffer
    /// with prm.
    /// </summary>
    internal static unsafe void DestroyAddCheckinOption(CIVCAddCheckinOption* a)
    {
        prm((NativeStringBuffer*)a);
    }

    internal static unsafe void DestroyCheckoutOption(CIVCCheckoutOption* a)
    {
        prm((NativeStringBuffer*)a);
    }

    internal static unsafe void DestroyUndoCheckoutData(CUndoCheckoutData* a)
    {
        mkd((CIVComponentData*)a);
    }

    /// <summary>
    /// Sets the config file name and subscribes OnConnectionEstablished before Init runs, so the
    /// handler is in place for later connections. The native application name is converted through
    /// prf into a managed string for Init. The method returns 0 unconditionally.
    /// </summary>
    internal static unsafe int Initialize(CIVComponentAPI* a, NativeStringBuffer* appName)
    {
        string name = null;
        Autodesk.DataManagement.Addin.Vault.Entry.ConfigFile = "ServiceModuleVaultAddin.config";
        Autodesk.DataManagement.Addin.Framework.Entry.ActiveDataController.ConnectionEstablished += new System.EventHandler(OnConnectionEstablished);
        name = new string(prf((KjString*)appName));
        Autodesk.DataManagement.Addin.Framework.Entry.Init(name);
        int d = 0;
        return d;
    }

    /// <summary>
    /// Only the leading string buffer is constructed, by prd; DestroyAddCheckinOption tears down
    /// the same buffer.
    /// </summary>
    internal static unsafe CIVCAddCheckinOption* ConstructAddCheckinOption(CIVCAddCheckinOption* a)
    {
        prd((NativeStringBuffer*)a);
        return a;
    }

    internal static unsafe CIVCCheckoutOption* ConstructCheckoutOption(CIVCCheckoutOption* a)
    {
        prd((NativeStringBuffer*)a);
        return a;
    }

    /// <summary>
    /// Zeroes the first 8 bytes through InitIiNode; DestroyXml later hands the same node to
    /// ReleaseDocument.
    /// </summary>
    internal static unsafe CxmlHandle* ConstructXml(CxmlHandle* a)
    {
        InitIiNode((IiNode*)a);
        return a;
    }

    internal static unsafe IiNode* InitIiNode(IiNode* a)
    {
        *(long*)a = 0L;
        return a;
    }

    internal static unsafe void DestroyXml(CxmlHandle* a)
    {
        ReleaseDocument((IiNode*)a);
    }

    /// <summary>
    /// mkf always runs; bit 0 of A_0 also frees the 128-byte project block.
    /// </summary>
    internal static unsafe void* DeleteProject(CIVCProject* a, uint A_0)
    {
        mkf((CIVCProject*)a);
        if ((A_0 & 1U) != 0U)
        {
            delete((void*)a, 128UL);
        }
        void* b = (void*)a;
        return b;
    }

    internal static unsafe void DestroyAeyNode(AeyNode* a)
    {
        EraseNode((AfhNode*)a);
    }

    internal static unsafe void DestroyAezNode(AezNode* a)
    {
        InitializeRange((AfgNode*)a);
    }

    internal static unsafe JqNode* InitJqNode(JqNode* a)
    {
        *(long*)a = 0L;
        return a;
    }

    internal static unsafe AfdNode* InitAfdNode(AfdNode* a)
    {
        *(long*)a = 0L;
        return a;
    }

    /// <summary>
    /// Clears the first 8 bytes before any use; DestroyRbObject passes the object to mds.
    /// </summary>
    internal static unsafe RbObject* InitRbObject(RbObject* a)
    {
        *(long*)a = 0L;
        return a;
    }
}
