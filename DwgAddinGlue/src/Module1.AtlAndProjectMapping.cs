/*
 * Static helpers that work on native structures through raw pointers. They cover bounds-checked
 * memory copy and move, overflow-checked integer arithmetic that reports failure as an HRESULT,
 * and assignment and release wrappers for COM, string, handle, lock and counted-pointer holders.
 * They also cover placement construction and deallocation for container nodes and blocks, and
 * construction and release of directory, file, folder-mapping, library and project-pointer
 * objects. Most helpers reach a struct's first member by casting its address to the member type,
 * so the layouts must keep that member at offset zero. Assignment helpers return _this so calls
 * can be chained. Checked arithmetic writes its result only when no overflow occurs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using g;
using ATL;

internal partial class Module1
{
    /// <summary>
    /// Returns 0 on success or an errno-style code on failure, and also sets errno and calls
    /// _invalid_parameter_noinfo on each failure. Example: destination size 8, source size 16, both
    /// pointers non-null: the 8 destination bytes are zeroed, errno becomes 34, 34 is returned and
    /// nothing is copied.
    /// </summary>
    internal static unsafe int SecureCopyMemory(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        int result;
        // A zero-length request succeeds before either pointer is looked at, so null pointers are
        // accepted when there is nothing to copy.
        if (_SourceSize == 0uL)
        {
            result = 0;
        }
        else
        {
            int num = (_Destination != null) ? 1 : 0;
            int num3;
            int num2;
            // A null destination cannot be zeroed, so this case reports 22 and writes nothing.
            if (num == 0)
            {
                *_errno() = 22;
                _invalid_parameter_noinfo();
                result = 22;
            }
            else if (_Source == null || _DestinationSize < _SourceSize)
            {
                // The destination is cleared across its full declared size before the error code
                // is picked, so after this failure the caller's buffer holds zeros rather than its
                // earlier bytes.
                memset(_Destination, 0, _DestinationSize);
                int num4 = (_Source != null) ? 1 : 0;
                num2 = num4;
                // A null source is reported as 22 even when the sizes also disagree; only a
                // non-null source that does not fit yields 34.
                if (num2 == 0)
                {
                    *_errno() = 22;
                    _invalid_parameter_noinfo();
                    result = 22;
                }
                else
                {
                    num3 = ((_DestinationSize >= _SourceSize) ? 1 : 0);
                    if (num3 == 0)
                    {
                        *_errno() = 34;
                        _invalid_parameter_noinfo();
                        result = 34;
                    }
                    else
                    {
                        result = 22;
                    }
                }
            }
            else
            {
                // Reached only with both pointers non-null and the destination at least
                // _SourceSize bytes long, so exactly _SourceSize bytes are copied.
                CopyMemory(_Destination, _Source, _SourceSize);
                result = 0;
            }
        }
        return result;
    }

    internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where, __clr_placement_new_t __unnamed002)
    {
        void* result = _Where;
        return result;
    }

    /// <summary>
    /// Uses the same check order, error codes and zeroing as SecureCopyMemory; only the final
    /// transfer step differs.
    /// </summary>
    internal static unsafe int SecureMoveMemory(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        int result;
        // As in SecureCopyMemory, zero bytes means success with no pointer checks.
        if (_SourceSize == 0uL)
        {
            result = 0;
        }
        else
        {
            int num = (_Destination != null) ? 1 : 0;
            int num3;
            int num2;
            if (num == 0)
            {
                *_errno() = 22;
                _invalid_parameter_noinfo();
                result = 22;
            }
            else if (_Source == null || _DestinationSize < _SourceSize)
            {
                // The full destination is zeroed before the null-source or size error is reported.
                memset(_Destination, 0, _DestinationSize);
                int num4 = (_Source != null) ? 1 : 0;
                num2 = num4;
                if (num2 == 0)
                {
                    *_errno() = 22;
                    _invalid_parameter_noinfo();
                    result = 22;
                }
                else
                {
                    num3 = ((_DestinationSize >= _SourceSize) ? 1 : 0);
                    if (num3 == 0)
                    {
                        *_errno() = 34;
                        _invalid_parameter_noinfo();
                        result = 34;
                    }
                    else
                    {
                        result = 22;
                    }
                }
            }
            else
            {
                // The bytes are moved with Buffer.MemoryCopy, which copies correctly when the regions overlap.
                Buffer.MemoryCopy(_Source, _Destination, _DestinationSize, _SourceSize);
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// Zero and negative inputs, read as int, pass through unchanged, so 0 stays success and a
    /// value that already has the high bit set is not wrapped again. A positive code keeps its low
    /// 16 bits and gains the 0x70000 facility bits and the high bit. Example: 534 (0x216) becomes
    /// 0x80070216, which is negative as an int. Every overflow check in this class reports failure
    /// through this conversion of 534.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint num;
        // Casting to int makes any value with the top bit set count as non-positive.
        if ((int)x <= 0)
        {
            num = x;
        }
        else
        {
            num = ((x & 65535U) | 458752U | 2147483648U);
        }
        int result = (int)num;
        return result;
    }

    /// <summary>
    /// The product is formed in 64 bits, which cannot overflow there because (2^32 - 1)^2 is below
    /// 2^64. Example: 65536 * 65536 = 4294967296, one past the uint limit, so the error HRESULT is
    /// returned and *piResult is left untouched.
    /// </summary>
    internal static unsafe int MultiplyUInt32(uint* piResult, uint iLeft, uint iRight)
    {
        int result2;
        ulong num = (ulong)iLeft * (ulong)iRight;
        if (num > 4294967295uL)
        {
            result2 = HRESULT_FROM_WIN32(534U);
        }
        else
        {
            *piResult = (uint)num;
            result2 = 0;
        }
        return result2;
    }

    /// <summary>
    /// Raises a native exception with the given code and flags and no argument array: the count is
    /// 0 and the pointer is null.
    /// </summary>
    internal static unsafe void RaiseNativeException(uint dwExceptionCode, uint dwExceptionFlags)
    {
        RaiseException(dwExceptionCode, dwExceptionFlags, 0U, 0L);
    }

    /// <summary>
    /// Only zeroes the first 40 bytes. OS setup happens later in InitCriticalSection, which passes
    /// the zeroed block to psv.
    /// </summary>
    internal static unsafe CComCriticalSection* ConstructCriticalSection(CComCriticalSection* _this)
    {
        memset((void*)_this, 0, 40uL);
        return _this;
    }

    /// <summary>
    /// Leaves the section untouched; DeleteCriticalSection runs only through TermCriticalSection.
    /// </summary>
    internal static unsafe void DestructCriticalSection(CComCriticalSection* _this)
    {
    }

    /// <summary>
    /// psv returning 0 is treated as failure, and GetLastError is then turned into an HRESULT, so
    /// the result is 0 or a negative code.
    /// </summary>
    internal static unsafe int InitCriticalSection(CComCriticalSection* _this)
    {
        int num = 0;
        bool flag = psv((_RTL_CRITICAL_SECTION*)_this, 0U, 0U) == 0;
        if (flag)
        {
            num = HRESULT_FROM_WIN32(GetLastError());
        }
        int result = num;
        return result;
    }

    /// <summary>
    /// Deletes the section and always reports success.
    /// </summary>
    internal static unsafe int TermCriticalSection(CComCriticalSection* _this)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)_this);
        int result = 0;
        return result;
    }

    /// <summary>
    /// Reads the first pointer-sized field of lp as a char pointer and hands it to neb on _this's
    /// string base.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.BstrHolder* AssignBstr(ATL.BstrHolder* _this, ATL.BstrHolder* lp)
    {
        neb((ATL.BstrBase*)_this, *(char**)lp);
        return _this;
    }

    /// <summary>
    /// Takes the interface pointer stored at lp's first field and assigns it through
    /// AssignComPtrBase, which calls neo on the core layer at the same address.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.ComPtrHolder* AssignComPtr(ATL.ComPtrHolder* _this, ATL.ComPtrHolder* lp)
    {
        AssignComPtrBase((ATL.ComPtrBase*)_this, *(IUnknown**)lp);
        return _this;
    }

    /// <summary>
    /// Release is done by ndz on the core layer, which shares _this's address.
    /// </summary>
    internal static unsafe void ReleaseComPtr(ATL.ComPtrBase* _this)
    {
        ndz((ATL.ComPtrCore*)_this);
    }

    /// <summary>
    /// The first 16 bits of a VARIANT hold its type, so _this is marked as type 0 before mwd runs
    /// with the source.
    /// </summary>
    [SpecialName]
    internal static unsafe CComVariant* AssignComVariant(CComVariant* _this, CComVariant* varSrc)
    {
        *(short*)_this = 0;
        mwd(_this, (tagVARIANT*)varSrc);
        return _this;
    }

    /// <summary>
    /// The manager pointer is stored in the first 8 bytes of the nil-string data.
    /// </summary>
    internal static unsafe void SetStringManager(CNilStringData* _this, IAtlStringMgr* pMgr)
    {
        *(Int64*)_this = (Int64)pMgr;
    }

    /// <summary>
    /// A span is a single 8-byte value, so assignment copies just that value.
    /// </summary>
    [SpecialName]
    internal static unsafe CFileTimeSpan* AssignFileTimeSpan(CFileTimeSpan* _this, CFileTimeSpan* span)
    {
        *(long*)_this = *(long*)span;
        return _this;
    }

    /// <summary>
    /// Assignment copies nothing from dcSrc and returns _this unchanged.
    /// </summary>
    [SpecialName]
    internal static unsafe CDumpContext* AssignDumpContext(CDumpContext* _this, CDumpContext* dcSrc)
    {
        return _this;
    }

    /// <summary>
    /// Transfers ownership: _this's own handle is closed if it is non-zero, then _this takes h's
    /// handle and h is left at 0.
    /// </summary>
    [SpecialName]
    internal static unsafe CHandle* AssignHandle(CHandle* _this, CHandle* h)
    {
        // A stored value of 0 means no handle is owned, so CloseHandle is skipped.
        if (*(long*)_this != 0L)
        {
            CloseOwnedHandle((void*)(*(long*)_this));
        }
        *(long*)_this = 0L;
        // DetachHandle runs first and empties h, so after this line only _this holds the handle.
        AttachHandle(_this, DetachHandle(h));
        return _this;
    }

    /// <summary>
    /// Imports the Win32 CloseHandle function under a local name; it returns non-zero on success.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
    private static extern unsafe int CloseOwnedHandle(void* hObject);

    /// <summary>
    /// Overwrites the stored handle without closing the old one, so callers clear or close it
    /// first, as AssignHandle does.
    /// </summary>
    internal static unsafe void AttachHandle(CHandle* _this, void* h)
    {
        *(long*)_this = (long)h;
    }

    /// <summary>
    /// Returns the stored handle and zeroes the slot, so the caller now owns it.
    /// </summary>
    internal static unsafe void* DetachHandle(CHandle* _this)
    {
        void* result2;
        void* result = (void*)(*(long*)_this);
        *(long*)_this = 0L;
        result2 = result;
        return result2;
    }

    /// <summary>
    /// Construction leaves the object's memory as it was.
    /// </summary>
    internal static unsafe CAtlReleaseManagedClassFactories* ConstructReleaseFactories(CAtlReleaseManagedClassFactories* _this)
    {
        return _this;
    }

    /// <summary>
    /// The string-manager interface lives at the object's own address, so a cast is enough.
    /// </summary>
    internal static unsafe IAtlStringMgr* GetStringManager(CAtlStringMgr* _this)
    {
        IAtlStringMgr* result = (IAtlStringMgr*)_this;
        return result;
    }

    /// <summary>
    /// Construction consists only of the call to nay.
    /// </summary>
    internal static unsafe ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* ConstructStringMgrInitializer(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* _this)
    {
        nay();
        return _this;
    }

    /// <summary>
    /// Returns the initializer's own address as an untyped pointer.
    /// </summary>
    internal static unsafe void* StringMgrInitializerAddress(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* _this)
    {
        void* result = (void*)_this;
        return result;
    }

    /// <summary>
    /// Delegates to AssignCritSecLock on the lock layer, which shares the holder's address.
    /// </summary>
    [SpecialName]
    internal static unsafe CritSecHolder* AssignCritSecHolder(CritSecHolder* _this, CritSecHolder* cp)
    {
        AssignCritSecLock((CritSecLock*)_this, (CritSecLock*)cp);
        return _this;
    }

    /// <summary>
    /// Throws through ThrowIfFailed when VariantCopy fails; otherwise _this holds a copy of varSrc.
    /// </summary>
    [SpecialName]
    internal static unsafe _variant_t* CopyVariant(_variant_t* _this, _variant_t* varSrc)
    {
        // VariantCopy clears its destination before copying, so _this is first set to a valid
        // empty variant rather than left as raw memory.
        VariantInit((tagVARIANT*)_this);
        ThrowIfFailed(VariantCopy((tagVARIANT*)_this, (tagVARIANT*)varSrc));
        return _this;
    }

    /// <summary>
    /// Destroys the exception pointer through the runtime's __ExceptionPtrDestroy.
    /// </summary>
    internal static unsafe void DestroyExceptionPtr(std.exception_ptr* _this)
    {
        __ExceptionPtrDestroy((void*)_this);
    }

    /// <summary>
    /// Copies through the runtime's __ExceptionPtrCopy, which handles the shared state of both
    /// pointers.
    /// </summary>
    [SpecialName]
    internal static unsafe std.exception_ptr* AssignExceptionPtr(std.exception_ptr* _this, std.exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy((void*)_this, (void*)_Rhs);
        return _this;
    }

    /// <summary>
    /// Only the first 8 bytes, the iterator base's single pointer field, are copied.
    /// </summary>
    internal static unsafe std._Iterator_base12* AssignIteratorBase(std._Iterator_base12* _this, std._Iterator_base12* _Right)
    {
        *(long*)_this = *(long*)_Right;
        std._Iterator_base12* result = _this;
        return result;
    }

    /// <summary>
    /// Destruction goes through mfl on the exception base at the same address.
    /// </summary>
    internal static unsafe void DestroyBadWeakPtr(std.bad_weak_ptr* _this)
    {
        mfl((std.exception*)_this);
    }

    /// <summary>
    /// Assignment passes down three layers at one address: tool-pointer base, tool-pointer core,
    /// then AssignInterfacePtr, which reads the interface pointer from the source and calls nef.
    /// </summary>
    [SpecialName]
    internal static unsafe Inventor.Tools.ToolPtrHolder* AssignToolPtr(Inventor.Tools.ToolPtrHolder* _this, Inventor.Tools.ToolPtrHolder* _other)
    {
        AssignToolPtrBase((Inventor.Tools.ToolPtrBase*)_this, (Inventor.Tools.ToolPtrBase*)_other);
        return _this;
    }

    /// <summary>
    /// Release follows the same layers down to ReleaseInterfacePtr, which calls ndp.
    /// </summary>
    internal static unsafe void ReleaseToolPtrBase(Inventor.Tools.ToolPtrBase* _this)
    {
        ReleaseToolPtrCore((Inventor.Tools.ToolPtrCore*)_this);
    }

    [SpecialName]
    internal static unsafe Inventor.Tools.ToolPtrBase* AssignToolPtrBase(Inventor.Tools.ToolPtrBase* _this, Inventor.Tools.ToolPtrBase* A_0)
    {
        AssignToolPtrCore((Inventor.Tools.ToolPtrCore*)_this, (Inventor.Tools.ToolPtrCore*)A_0);
        return _this;
    }

    [SpecialName]
    internal static unsafe Inventor.Tools.ToolPtrCore* AssignToolPtrCore(Inventor.Tools.ToolPtrCore* _this, Inventor.Tools.ToolPtrCore* A_0)
    {
        AssignInterfacePtr((ATL.InterfacePtr*)_this, (ATL.InterfacePtr*)A_0);
        return _this;
    }

    internal static unsafe void ReleaseToolPtrCore(Inventor.Tools.ToolPtrCore* _this)
    {
        ReleaseInterfacePtr((ATL.InterfacePtr*)_this);
    }

    internal static unsafe void ReleaseInterfacePtr(ATL.InterfacePtr* _this)
    {
        ndp((ATL.InterfacePtrCore*)_this);
    }

    /// <summary>
    /// A default object id is 8 zero bytes.
    /// </summary>
    internal static unsafe AcDbObjectId* ConstructObjectId(AcDbObjectId* _this)
    {
        *(long*)_this = 0L;
        return _this;
    }

    /// <summary>
    /// Destruction goes through ncz on the base exception layer.
    /// </summary>
    internal static unsafe void DestroyAcadException(vaac.AcadException* _this)
    {
        ncz((vaac.VaacException*)_this);
    }

    /// <summary>
    /// The color is one 4-byte value, copied as is.
    /// </summary>
    [SpecialName]
    internal static unsafe AcCmEntityColor* AssignEntityColor(AcCmEntityColor* _this, AcCmEntityColor* color)
    {
        *(int*)_this = *(int*)color;
        return _this;
    }

    /// <summary>
    /// Transparency is also a single 4-byte value.
    /// </summary>
    [SpecialName]
    internal static unsafe AcCmTransparency* AssignTransparency(AcCmTransparency* _this, AcCmTransparency* other)
    {
        *(int*)_this = *(int*)other;
        return _this;
    }

    /// <summary>
    /// GetValueConst and GetAllocatorConst both reduce to casts of _this, so ngh receives the
    /// container's own address under two types.
    /// </summary>
    internal static unsafe void TidyContainer(std.CompressedContainer* _this)
    {
        std.ContainerValue* pMem = GetValueConst(_this);
        ngh(pMem, GetAllocatorConst(_this));
    }

    /// <summary>
    /// The interface pointer is read from lp's first field and passed to nef on the core layer.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.InterfacePtr* AssignInterfacePtr(ATL.InterfacePtr* _this, ATL.InterfacePtr* lp)
    {
        nef((ATL.InterfacePtrCore*)_this, *(IUnknown**)lp);
        return _this;
    }

    internal static unsafe void ReleaseCountedHandle(CountedHandle* _this)
    {
        nek(_this);
    }

    internal static unsafe void ReleaseCountedObject(CountedObject* _this)
    {
        nem(_this);
    }

    /// <summary>
    /// The 8-byte pointer is copied before nen runs, so nen acts on the newly shared value.
    /// </summary>
    [SpecialName]
    internal static unsafe CritSecLock* AssignCritSecLock(CritSecLock* _this, CritSecLock* cp)
    {
        *(long*)_this = *(long*)cp;
        nen(_this);
        return _this;
    }

    /// <summary>
    /// This overload takes a raw interface pointer; the overload further down reads one out of
    /// another holder.
    /// </summary>
    internal static unsafe ATL.ComPtrBase* AssignComPtrBase(ATL.ComPtrBase* _this, IUnknown* lp)
    {
        neo((ATL.ComPtrCore*)_this, lp);
        return _this;
    }

    /// <summary>
    /// Each value accessor passes through identity helpers, so the value sits at the container's
    /// own address.
    /// </summary>
    internal static unsafe std.ContainerValue* GetValue(std.CompressedContainer* _this)
    {
        std.ContainerValue* result = AddressOfValue((std.ContainerValue*)_this);
        return result;
    }

    internal static unsafe std.ContainerValue* GetValueConst(std.CompressedContainer* _this)
    {
        std.ContainerValue* result = AddressOfValueConst((std.ContainerValue*)_this);
        return result;
    }

    /// <summary>
    /// The allocator is also at the container's address, read as the first member of the allocator
    /// pair.
    /// </summary>
    internal static unsafe std.ContainerAllocator* GetAllocator(std.CompressedContainer* _this)
    {
        std.ContainerAllocator* result = FirstAllocator((std.AllocatorPair*)_this);
        return result;
    }

    internal static unsafe std.ContainerAllocator* GetAllocatorConst(std.CompressedContainer* _this)
    {
        std.ContainerAllocator* result = FirstAllocatorConst((std.AllocatorPair*)_this);
        return result;
    }

    /// <summary>
    /// Construction copies nothing from _Al; the allocator holds no state here.
    /// </summary>
    internal static unsafe std.ContainerAllocator* ConstructAllocator(std.ContainerAllocator* _this, std.ContainerAllocator* _Al)
    {
        return _this;
    }

    /// <summary>
    /// The 32 node bytes are copied before neh runs on _Right, so the source is handed to neh only
    /// after its contents are taken.
    /// </summary>
    internal static unsafe void MoveNode(std.GfNode* _this, std.GfNode* _Right)
    {
        CopyNodeBytes(_this, _Right);
        neh(_Right);
    }

    /// <summary>
    /// Returns _this without reading A_0, so assignment changes nothing.
    /// </summary>
    [SpecialName]
    internal static unsafe std.ContainerAllocator* PassThroughDcc(std.ContainerAllocator* _this, std.ContainerAllocator* A_0)
    {
        return _this;
    }

    /// <summary>
    /// This assignment also leaves _this as it was and ignores its argument.
    /// </summary>
    [SpecialName]
    internal static unsafe std.AllocRef* AssignAllocRef(std.AllocRef* _this, std.AllocRef* A_0)
    {
        return _this;
    }

    [SpecialName]
    internal static unsafe std.OfNode* AssignOfNode(std.OfNode* _this, std.OfNode* A_0)
    {
        return _this;
    }

    [SpecialName]
    internal static unsafe std.AllocatorAam* IdentityAam(std.AllocatorAam* _this, std.AllocatorAam* A_0)
    {
        return _this;
    }

    internal static unsafe std.ContainerAllocator* FirstAllocator(std.AllocatorPair* _this)
    {
        std.ContainerAllocator* result = (std.ContainerAllocator*)_this;
        return result;
    }

    internal static unsafe std.ContainerAllocator* FirstAllocatorConst(std.AllocatorPair* _this)
    {
        std.ContainerAllocator* result = (std.ContainerAllocator*)_this;
        return result;
    }

    /// <summary>
    /// The pair's first member is at the pair's own address.
    /// </summary>
    internal static unsafe std.PairHead* GetPairFirst(std.CompressedContainer* _this)
    {
        std.PairHead* result = PairFirstOf((std.CompressedPair*)_this);
        return result;
    }

    /// <summary>
    /// Works on the container bases of both nodes through mgq.
    /// </summary>
    internal static unsafe void ExchangeContainerBase(std.GfNode* _this, std.GfNode* _Right)
    {
        mgq((std._Container_base0*)_this, (std._Container_base0*)_Right);
    }

    /// <summary>
    /// Copies a fixed 32 bytes from _Right to _this; both addresses come from identity helpers.
    /// </summary>
    internal static unsafe void CopyNodeBytes(std.GfNode* _this, std.GfNode* _Right)
    {
        void* dest = AddressOfNode((std.AanNode*)_this);
        void* src = AddressOfNodeConst((std.AanNode*)_Right);
        CopyMemory(dest, src, 32UL);
    }

    /// <summary>
    /// The allocator is not used; elements are one byte each, so _Count is passed to mhk as the
    /// byte size.
    /// </summary>
    internal static unsafe void DeallocateChars(std.AllocatorAam* _this, sbyte* _Ptr, ulong _Count)
    {
        mhk((void*)_Ptr, _Count);
    }

    internal static unsafe void AssignCharacter(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    internal static unsafe std.PairHead* PairFirstOf(std.CompressedPair* _This)
    {
        std.PairHead* result = (std.PairHead*)_This;
        return result;
    }

    /// <summary>
    /// Destroys nothing; the nodes need no per-element teardown here.
    /// </summary>
    internal static unsafe void DestroyNode(std.ContainerValue* pMem, std.ContainerNode* _Ptr)
    {
    }

    /// <summary>
    /// Checks headroom before adding: if tRight exceeds ulong.MaxValue - tLeft, the sum would wrap.
    /// Example: tLeft = MaxValue - 1 and tRight = 2 leave 1 &lt; 2, so the error is returned and
    /// *ptResult is untouched. The store through a long pointer writes the same 64 bits.
    /// </summary>
    internal static unsafe int AddUInt64(ulong* ptResult, ulong tLeft, ulong tRight)
    {
        int result2;
        if (ulong.MaxValue - tLeft < tRight)
        {
            result2 = HRESULT_FROM_WIN32(534U);
        }
        else
        {
            *(long*)ptResult = (long)(tLeft + tRight);
            result2 = 0;
        }
        return result2;
    }

    /// <summary>
    /// Each of these 23 overloads returns _this and ignores the category name.
    /// </summary>
    internal static unsafe ATL.TraceCategory01* ConstructTraceCategory(ATL.TraceCategory01* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory02* ConstructTraceCategory(ATL.TraceCategory02* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory03* ConstructTraceCategory(ATL.TraceCategory03* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory04* ConstructTraceCategory(ATL.TraceCategory04* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory05* ConstructTraceCategory(ATL.TraceCategory05* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory06* ConstructTraceCategory(ATL.TraceCategory06* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory07* ConstructTraceCategory(ATL.TraceCategory07* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory08* ConstructTraceCategory(ATL.TraceCategory08* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory09* ConstructTraceCategory(ATL.TraceCategory09* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory10* ConstructTraceCategory(ATL.TraceCategory10* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory11* ConstructTraceCategory(ATL.TraceCategory11* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory12* ConstructTraceCategory(ATL.TraceCategory12* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory13* ConstructTraceCategory(ATL.TraceCategory13* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory14* ConstructTraceCategory(ATL.TraceCategory14* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory15* ConstructTraceCategory(ATL.TraceCategory15* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory16* ConstructTraceCategory(ATL.TraceCategory16* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory17* ConstructTraceCategory(ATL.TraceCategory17* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory18* ConstructTraceCategory(ATL.TraceCategory18* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory19* ConstructTraceCategory(ATL.TraceCategory19* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory20* ConstructTraceCategory(ATL.TraceCategory20* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory21* ConstructTraceCategory(ATL.TraceCategory21* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory22* ConstructTraceCategory(ATL.TraceCategory22* _this, char* pszCategoryName)
    {
        return _this;
    }

    internal static unsafe ATL.TraceCategory23* ConstructTraceCategory(ATL.TraceCategory23* _this, char* pszCategoryName)
    {
        return _this;
    }

    /// <summary>
    /// Zero is handled first because the overflow test divides by tLeft.
    /// </summary>
    internal static unsafe int MultiplyUInt64(ulong* ptResult, ulong tLeft, ulong tRight)
    {
        int result2;
        if (tLeft == 0uL)
        {
            *(long*)ptResult = 0L;
            result2 = 0;
        }
        else if (ulong.MaxValue / tLeft < tRight)
        {
            result2 = HRESULT_FROM_WIN32(534U);
        }
        else
        {
            *(long*)ptResult = (long)(tLeft * tRight);
            result2 = 0;
        }
        return result2;
    }

    /// <summary>
    /// Example: 2147483647 + 1 gives 2147483648 as a long, above the int limit, so the error is
    /// returned and *ptResult keeps its old value.
    /// </summary>
    internal static unsafe int AddInt32(int* ptResult, int tLeft, int tRight)
    {
        int result2;
        // The sum is taken in 64 bits, so a sum past either int limit is caught before it is
        // stored.
        long num = (long)tLeft + tRight;
        if (num > 2147483647L || num < -2147483648L)
        {
            result2 = HRESULT_FROM_WIN32(534U);
        }
        else
        {
            *ptResult = (int)num;
            result2 = 0;
        }
        return result2;
    }

    internal static unsafe void ReleaseTypeIo(ATL.TypeIoHandle* _this)
    {
        ndv(_this);
    }

    /// <summary>
    /// Rounds n up to a multiple of nAlign; the mask gives that only when nAlign is a power of two.
    /// Example: n = 13 and nAlign = 8 give (13 + 7) &amp; ~7 = 16. With nAlign = 0 the mask becomes
    /// 0 and the result is 0.
    /// </summary>
    internal static int AlignUp(int n, uint nAlign)
    {
        int result = (int)(((long)n + nAlign - 1L) & ~(nAlign - 1L));
        return result;
    }

    /// <summary>
    /// Example: tLeft = 4000000000 and tRight = 300000000 leave headroom 294967295, which is below
    /// tRight, so the error is returned.
    /// </summary>
    internal static unsafe int AddUInt32(uint* ptResult, uint tLeft, uint tRight)
    {
        int result2;
        if (4294967295U - tLeft < tRight)
        {
            result2 = HRESULT_FROM_WIN32(534U);
        }
        else
        {
            *(int*)ptResult = (int)(tLeft + tRight);
            result2 = 0;
        }
        return result2;
    }

    internal static unsafe void ReleaseCritSecLock(CritSecLock* _this)
    {
        ney(_this);
    }

    /// <summary>
    /// This and the other Forward and AddressOf helpers return their argument unchanged; they only
    /// fix the pointer type for the caller.
    /// </summary>
    internal static unsafe std.AllocatorAam* ForwardAllocatorAam(std.AllocatorAam* _Arg)
    {
        std.AllocatorAam* result = _Arg;
        return result;
    }

    internal static unsafe std.ContainerValue* AddressOfValue(std.ContainerValue* _Val)
    {
        std.ContainerValue* result = _Val;
        return result;
    }

    internal static unsafe std.ContainerValue* AddressOfValueConst(std.ContainerValue* _Val)
    {
        std.ContainerValue* result = _Val;
        return result;
    }

    /// <summary>
    /// Nothing to destroy: the slot holds a plain pointer.
    /// </summary>
    internal static unsafe void DestroyCharPointer(sbyte** _Obj)
    {
    }

    /// <summary>
    /// Copies the 8-byte pointer value held at _Other into the slot _Obj; PlacementNew returns the
    /// address it is given, so the write lands at that slot.
    /// </summary>
    internal static unsafe void ConstructCharPointer(sbyte** _Obj, sbyte** _Other)
    {
        *(long*)PlacementNew(8uL, mbx(mby(_Obj)), default(__clr_placement_new_t)) = *(long*)ForwardCharPointer(_Other);
    }

    internal static unsafe std.AanNode* AddressOfNode(std.AanNode* _Val)
    {
        std.AanNode* result = _Val;
        return result;
    }

    internal static unsafe std.AanNode* AddressOfNodeConst(std.AanNode* _Val)
    {
        std.AanNode* result = _Val;
        return result;
    }

    /// <summary>
    /// GetPairFirst's result is discarded, and _Next is returned unchanged.
    /// </summary>
    internal static unsafe std.PairHead* SelectNext(std.CompressedContainer* _Al, std.PairHead* _Next)
    {
        GetPairFirst(_Al);
        std.PairHead* result = _Next;
        return result;
    }

    /// <summary>
    /// The allocator argument is not read; the block comes from mfd applied to mag(_Count).
    /// </summary>
    internal static unsafe std.ContainerNode* AllocateNodes(std.ContainerAllocator* _Al, ulong _Count)
    {
        void* ptr = mfd(mag(_Count));
        std.ContainerNode* result = (std.ContainerNode*)ptr;
        return result;
    }

    /// <summary>
    /// Reads the interface pointer from lp's first field, then assigns it through neo exactly as
    /// the raw-pointer overload does.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.ComPtrBase* AssignComPtrBase(ATL.ComPtrBase* _this, ATL.ComPtrBase* lp)
    {
        neo((ATL.ComPtrCore*)_this, *(IUnknown**)lp);
        return _this;
    }

    internal static unsafe std.ContainerAllocator* ForwardAllocator(std.ContainerAllocator* _Arg)
    {
        std.ContainerAllocator* result = _Arg;
        return result;
    }

    /// <summary>
    /// _Val1 is only forwarded and not stored; the allocator pair built at _this by
    /// ConstructAllocatorPair is what initializes the object.
    /// </summary>
    internal static unsafe std.CompressedPair* ConstructCompressedPair(std.CompressedPair* _this, std._One_then_variadic_args_t __unnamed000, std.PairHead* _Val1, std._One_then_variadic_args_t* __unnamed003, std.ContainerAllocator* _Val2)
    {
        ForwardPairFirst(_Val1);
        ConstructAllocatorPair((std.AllocatorPair*)_this, *mah(__unnamed003), ForwardAllocator(_Val2));
        return _this;
    }

    internal static unsafe sbyte** ForwardCharPointer(sbyte** _Arg)
    {
        sbyte** result = _Arg;
        return result;
    }

    /// <summary>
    /// Copies the node pointer held at _Other into the slot _Obj through the placement address.
    /// </summary>
    internal static unsafe void ConstructNodePointer(std.ContainerNode** _Obj, std.ContainerNode** _Other)
    {
        *(long*)PlacementNew(8uL, VoidifyNodePointer(AddressOfNodePointer(_Obj)), default(__clr_placement_new_t)) = *(long*)ForwardNodePointer(_Other);
    }

    /// <summary>
    /// Sets *_Left to *_Right and returns the old *_Left; *_Right itself is left unchanged.
    /// </summary>
    internal static unsafe std.ContainerNode* ExchangeNode(std.ContainerNode** _Left, std.ContainerNode** _Right)
    {
        std.ContainerNode* result;
        std.ContainerNode* ptr = *_Left;
        *_Left = *_Right;
        result = ptr;
        return result;
    }

    /// <summary>
    /// Frees 128 bytes per node. Example: 3 nodes release 384 bytes.
    /// </summary>
    internal static unsafe void DeallocateNodes(std.ContainerAllocator* _Al, std.ContainerNode* _Ptr, ulong _Count)
    {
        mhk((void*)_Ptr, 128UL * _Count);
    }

    /// <summary>
    /// Moves ownership: the pointer is copied and the source is zeroed, so no reference-count call
    /// is needed.
    /// </summary>
    internal static unsafe CountedHandle* MoveCountedHandle(CountedHandle* ppb, CountedHandle* cp)
    {
        *(long*)ppb = *(long*)cp;
        *(long*)cp = 0L;
        return ppb;
    }

    /// <summary>
    /// Copying shares the pointer, so nej runs on the new holder; a move zeroes the source instead.
    /// </summary>
    [SpecialName]
    internal static unsafe CountedHandle* CopyCountedHandle(CountedHandle* ppb, CountedHandle* cp)
    {
        *(long*)ppb = *(long*)cp;
        nej(ppb);
        return ppb;
    }

    /// <summary>
    /// Same move pattern as MoveCountedHandle: copy, then zero the source.
    /// </summary>
    internal static unsafe CountedObject* MoveCountedObject(CountedObject* _this, CountedObject* rvalue)
    {
        *(long*)_this = *(long*)rvalue;
        *(long*)rvalue = 0L;
        return _this;
    }

    /// <summary>
    /// The copy shares the pointer, and nel runs on the new holder.
    /// </summary>
    [SpecialName]
    internal static unsafe CountedObject* CopyCountedObject(CountedObject* _this, CountedObject* copy)
    {
        *(long*)_this = *(long*)copy;
        nel(_this);
        return _this;
    }

    /// <summary>
    /// The forwarded allocator is not stored; the pair is initialized only by nhh at _this.
    /// </summary>
    internal static unsafe std.AllocatorPair* ConstructAllocatorPair(std.AllocatorPair* _this, std._One_then_variadic_args_t __unnamed000, std.ContainerAllocator* _Val1)
    {
        ForwardAllocator(_Val1);
        nhh((std.ContainerValue*)_this);
        return _this;
    }

    internal static unsafe std.PairHead* ForwardPairFirst(std.PairHead* _Arg)
    {
        std.PairHead* result = _Arg;
        return result;
    }

    /// <summary>
    /// Nothing to destroy: the slot holds a plain pointer.
    /// </summary>
    internal static unsafe void DestroyNodePointer(std.ContainerNode** _Obj)
    {
    }

    /// <summary>
    /// The copy tag and origin only pick this overload; the work is done by AllocateBlockCopy.
    /// </summary>
    internal static unsafe std.ContainerNode* CopyBlock(std.CompressedContainer* _Al, std.AntBlock* _Other, std.CompressedContainer._Copy_tag _Tag, std.CopyOrigin __unnamed003)
    {
        std.ContainerNode* result = AllocateBlockCopy(_Al, _Other);
        return result;
    }

    internal static unsafe std.ContainerNode** AddressOfNodePointer(std.ContainerNode** _Val)
    {
        std.ContainerNode** result = _Val;
        return result;
    }

    internal static unsafe void* VoidifyNodePointer(std.ContainerNode** _It)
    {
        void* result = (void*)_It;
        return result;
    }

    internal static unsafe std.ContainerNode** ForwardNodePointer(std.ContainerNode** _Arg)
    {
        std.ContainerNode** result = _Arg;
        return result;
    }

    internal static unsafe std.AntBlock* ForwardBlock(std.AntBlock* _Arg)
    {
        std.AntBlock* result = _Arg;
        return result;
    }

    /// <summary>
    /// Passes flag 0, so nhw tears the block down but its memory is not freed.
    /// </summary>
    internal static unsafe void DestroyBlock(std.ContainerAllocator* _Al, std.AntBlock* _Ptr)
    {
        DeleteBlock(_Ptr, 0U);
    }

    /// <summary>
    /// nhw always runs; the 96-byte block is freed only when bit 0 of the flag is set. Either way
    /// the same address is returned.
    /// </summary>
    internal static unsafe void* DeleteBlock(std.AntBlock* _this, uint __formal)
    {
        nhw(_this);
        if ((__formal & 1U) != 0U)
        {
            delete(_this, 96UL);
        }
        void* result = (void*)_this;
        return result;
    }

    /// <summary>
    /// Same size rule as DeallocateNodes: 128 bytes per node.
    /// </summary>
    internal static unsafe void DeallocateNodes2(std.ContainerAllocator* _Al, std.ContainerNode* _Ptr, ulong _Count)
    {
        mhk((void*)_Ptr, 128UL * _Count);
    }

    /// <summary>
    /// The container value is passed to nih by value, together with the allocator and the source
    /// block.
    /// </summary>
    internal static unsafe std.ContainerNode* AllocateBlockCopy(std.CompressedContainer* _Al, std.AntBlock* _Other)
    {
        std.ContainerNode* result = nih(GetAllocatorConst(_Al), *GetValueConst(_Al), ForwardBlock2(_Other));
        return result;
    }

    /// <summary>
    /// Same as ExchangeNode, but the new value is read from an untyped slot.
    /// </summary>
    internal static unsafe std.ContainerNode* ExchangeNodeRaw(std.ContainerNode** _Left, void** _Right)
    {
        std.ContainerNode* result;
        std.ContainerNode* ptr = *_Left;
        *(long*)_Left = *(long*)_Right;
        result = ptr;
        return result;
    }

    internal static unsafe std.ContainerNode** ForwardNodePointer2(std.ContainerNode** _Arg)
    {
        std.ContainerNode** result = _Arg;
        return result;
    }

    /// <summary>
    /// Same placement copy as ConstructNodePointer.
    /// </summary>
    internal static unsafe void ConstructNodePointer2(std.ContainerNode** _Obj, std.ContainerNode** _Other)
    {
        *(long*)PlacementNew(8uL, VoidifyNodePointer(AddressOfNodePointer(_Obj)), default(__clr_placement_new_t)) = *(long*)ForwardNodePointer2(_Other);
    }

    internal static unsafe std.AntBlock* ForwardBlock2(std.AntBlock* _Arg)
    {
        std.AntBlock* result = _Arg;
        return result;
    }

    internal static unsafe void* VoidifyBlock(std.AntBlock* _It)
    {
        void* result = (void*)_It;
        return result;
    }

    /// <summary>
    /// Builds the new block with nik at _Ptr; its 96-byte size matches what DeleteBlock frees.
    /// </summary>
    internal static unsafe void ConstructBlock(std.ContainerAllocator* __formal, std.AntBlock* _Ptr, std.AntBlock* _Other)
    {
        nik((std.AntBlock*)PlacementNew(96uL, VoidifyBlock(_Ptr), default(__clr_placement_new_t)), ForwardBlock2(_Other));
    }

    /// <summary>
    /// The path buffer is the directory object's first member, so prc fills it in place before nin
    /// finishes construction.
    /// </summary>
    internal static unsafe DirectoryInfo* ConstructDirectory(DirectoryInfo* _this, ATL.NativeStringBuffer* _path)
    {
        prc((ATL.NativeStringBuffer*)_this, _path);
        nin(_this);
        return _this;
    }

    /// <summary>
    /// The path buffer is at the object's own address.
    /// </summary>
    internal static unsafe ATL.NativeStringBuffer* DirectoryPath(DirectoryInfo* _this)
    {
        ATL.NativeStringBuffer* result = (ATL.NativeStringBuffer*)_this;
        return result;
    }

    /// <summary>
    /// Builds the directory part at the same address through lxp, using the chosen slash character.
    /// </summary>
    internal static unsafe FileInfo* ConstructFile(FileInfo* _this, ATL.NativeStringBuffer* _path, DirectoryInfo.eSlashChar _slash)
    {
        lxp((DirectoryInfo*)_this, _path, _slash);
        return _this;
    }

    /// <summary>
    /// The file-locations helper pointer is the project's first field.
    /// </summary>
    internal static unsafe FileLocationsHelper* GetFileLocations(VaultFileSystem.VaultProject* _this)
    {
        FileLocationsHelper* result = *(FileLocationsHelper**)_this;
        return result;
    }

    /// <summary>
    /// Files, directory handles and folder entries share the directory layout at offset zero, so
    /// each is released through ReleaseDirectory.
    /// </summary>
    internal static unsafe void ReleaseFile(FileInfo* _this)
    {
        ReleaseDirectory((DirectoryInfo*)_this);
    }

    internal static unsafe void ReleaseDirectoryHandle(DirectoryHandle* _this)
    {
        ReleaseDirectory((DirectoryInfo*)_this);
    }

    /// <summary>
    /// The root check runs only for a valid folder because &amp;&amp; short-circuits. The result is
    /// marshalled as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsUsableServerFolder(VaultFileSystem.CServerFolder* folderProxy)
    {
        bool result = IsServerFolderValid(folderProxy) && !IsServerFolderRoot(folderProxy);
        return result;
    }

    internal static unsafe void ReleaseFolderEntry(FolderEntry* _this)
    {
        ReleaseDirectory((DirectoryInfo*)_this);
    }

    /// <summary>
    /// Workspaces and project roots are both released through njm on their folder-mapping base.
    /// </summary>
    internal static unsafe void ReleaseWorkspace(VaultFileSystem.VaultProjectWorkspace* _this)
    {
        njm((VaultFileSystem.VaultProjectFolderMapping*)_this);
    }

    /// <summary>
    /// Nothing to destroy here; teardown goes through ReleaseWorkspace.
    /// </summary>
    internal static unsafe void DestroyWorkspace(VaultFileSystem.VaultProjectWorkspace* _this)
    {
    }

    internal static unsafe void ReleaseProjectRoot(VaultFileSystem.VaultProjectRoot* _this)
    {
        njm((VaultFileSystem.VaultProjectFolderMapping*)_this);
    }

    /// <summary>
    /// nkp always runs; the 40-byte object is freed only when bit 0 of the flag is set.
    /// </summary>
    internal static unsafe void* DeleteLibraryInfo(FileLocationsHelper.InventorLibraryInfo* _this, uint __formal)
    {
        nkp(_this);
        if ((__formal & 1U) != 0U)
        {
            delete(_this, 40UL);
        }
        void* result = (void*)_this;
        return result;
    }

    /// <summary>
    /// ReleaseFileLocations always runs; the 16-byte object is freed only when bit 0 is set.
    /// </summary>
    internal static unsafe void* DeleteFileLocations(FileLocationsHelper* _this, uint __formal)
    {
        ReleaseFileLocations(_this);
        if ((__formal & 1U) != 0U)
        {
            delete(_this, 16UL);
        }
        void* result = (void*)_this;
        return result;
    }

    /// <summary>
    /// Nothing to destroy for the project itself.
    /// </summary>
    internal static unsafe void DestroyVaultProject(VaultFileSystem.VaultProject* _this)
    {
    }

    /// <summary>
    /// Releases through nmt on the holder at the same address; ReleaseProjectPointer does the same
    /// with nmp.
    /// </summary>
    internal static unsafe void ReleaseManagerPointer(ATL.ManagerPointerOwner* _this)
    {
        nmt((ATL.PointerHolderAlt*)_this);
    }

    internal static unsafe void ReleaseProjectPointer(ATL.ProjectPointerOwner* _this)
    {
        nmp((ATL.PointerHolder*)_this);
    }

    /// <summary>
    /// A new library holder starts as a zeroed iterator.
    /// </summary>
    internal static unsafe std.LibraryIteratorHolder* ConstructLibraryHolder(std.LibraryIteratorHolder* _this)
    {
        ConstructLibraryIterator((std.LibraryIterator*)_this);
        return _this;
    }

    /// <summary>
    /// Reads the current mapping through GetFolderMapping on the iterator at the same address.
    /// </summary>
    internal static unsafe VaultFileSystem.VaultProjectFolderMapping* CurrentFolderMapping(std.FolderMappingIteratorHolder* _this)
    {
        VaultFileSystem.VaultProjectFolderMapping* result = GetFolderMapping((std.FolderMappingIterator*)_this);
        return result;
    }

    /// <summary>
    /// Inequality is the negation of FolderIteratorEquals.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FolderIteratorDiffers(std.FolderMappingIterator* _this, std.FolderMappingIterator* _Right)
    {
        bool result = !FolderIteratorEquals(_this, _Right);
        return result;
    }

    /// <summary>
    /// The record's first field is taken as the first mapping and ViewDqa supplies the container
    /// base. Both go into the caller-provided holder, which is returned.
    /// </summary>
    internal static unsafe std.FolderMappingIteratorHolder* BeginFolderMappings(std.XrefRecord* _this, std.FolderMappingIteratorHolder* __unnamed001)
    {
        std.ValueHolder* holder = (std.ValueHolder*)_this;
        InitFolderMappingHolder(__unnamed001, *(VaultFileSystem.VaultProjectFolderMapping**)holder, (std._Container_base0*)ViewDqa(holder));
        std.FolderMappingIteratorHolder* result = __unnamed001;
        return result;
    }

    /// <summary>
    /// Insertion passes the mapping through ViewFolderMapping to npl.
    /// </summary>
    internal static unsafe void InsertFolderMapping(std.XrefRecord* _this, VaultFileSystem.VaultProjectFolderMapping* _Val)
    {
        InsertFolderMappingCore(_this, _Val);
    }

    internal static unsafe void InsertFolderMappingCore(std.XrefRecord* _this, VaultFileSystem.VaultProjectFolderMapping* _Val)
    {
        npl(_this, ViewFolderMapping(_Val));
    }

    /// <summary>
    /// Release goes through nnz.
    /// </summary>
    internal static unsafe void ReleaseXref(std.XrefRecord* _this)
    {
        nnz(_this);
    }

    /// <summary>
    /// A new owner starts with its pointer cleared by ClearPointer.
    /// </summary>
    internal static unsafe ATL.ProjectPointerOwner* ConstructProjectPointer(ATL.ProjectPointerOwner* _this)
    {
        ClearPointer((ATL.PointerHolder*)_this);
        return _this;
    }

    /// <summary>
    /// Returns the stored target pointer, the holder's first field.
    /// </summary>
    internal static unsafe ATL.ProjectPointerTarget* GetProjectTarget(ATL.PointerHolder* _this)
    {
        ATL.ProjectPointerTarget* result = *(ATL.ProjectPointerTarget**)_this;
        return result;
    }

    /// <summary>
    /// Returns the address of the pointer slot itself, so a callee can write a new pointer into it.
    /// </summary>
    internal static unsafe Inventor.DesignProject** ProjectAddress(ATL.PointerHolder* _this)
    {
        Inventor.DesignProject** result = (Inventor.DesignProject**)_this;
        return result;
    }

    /// <summary>
    /// Same pattern as ConstructProjectPointer, cleared through ClearPointerAlt.
    /// </summary>
    internal static unsafe ATL.ManagerPointerOwner* ConstructManagerPointer(ATL.ManagerPointerOwner* _this)
    {
        ClearPointerAlt((ATL.PointerHolderAlt*)_this);
        return _this;
    }

    /// <summary>
    /// Returns the stored pointer from the holder's first field.
    /// </summary>
    internal static unsafe ATL.ManagerPointerTarget* GetManagerTarget(ATL.PointerHolderAlt* _this)
    {
        ATL.ManagerPointerTarget* result = *(ATL.ManagerPointerTarget**)_this;
        return result;
    }

    /// <summary>
    /// Returns the slot's address so a callee can fill it.
    /// </summary>
    internal static unsafe Inventor.DesignProjectManager** ManagerAddress(ATL.PointerHolderAlt* _this)
    {
        Inventor.DesignProjectManager** result = (Inventor.DesignProjectManager**)_this;
        return result;
    }

    /// <summary>
    /// Advances in place and returns the same holder, so the result can be used at once.
    /// </summary>
    internal static unsafe std.LibraryIteratorHolder* AdvanceLibraryHolder(std.LibraryIteratorHolder* _this)
    {
        AdvanceLibraryIterator((std.LibraryIterator*)_this);
        std.LibraryIteratorHolder* result = _this;
        return result;
    }

    /// <summary>
    /// Returns the address of the current element slot, not the library pointer it holds.
    /// </summary>
    internal static unsafe VaultFileSystem.VaultProjectLibrary** CurrentLibrary(std.LibraryIteratorHolder* _this)
    {
        VaultFileSystem.VaultProjectLibrary** result = GetLibrary((std.LibraryIterator*)_this);
        return result;
    }

    /// <summary>
    /// Inequality is the negation of LibraryIteratorEquals.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LibraryIteratorDiffers(std.LibraryIterator* _this, std.LibraryIterator* _Right)
    {
        bool result = !LibraryIteratorEquals(_this, _Right);
        return result;
    }

    internal static unsafe std.LibraryIterator* ConstructLibraryIterator(std.LibraryIterator* _this)
    {
        *(long*)_this = 0L;
        return _this;
    }

    /// <summary>
    /// Returns the held server pointer when it is non-zero; otherwise _com_issue_error is called
    /// with a fixed HRESULT, and null is returned only if that call comes back.
    /// </summary>
    internal static unsafe Inventor.ApprenticeServer* GetApprenticeServer(ApprenticeServerPtr* _this)
    {
        Inventor.ApprenticeServer* result = null;
        if (*(long*)_this != 0L)
        {
            result = *(Inventor.ApprenticeServer**)_this;
        }
        else
        {
            _com_issue_error(-2147467261);
        }
        return result;
    }

    /// <summary>
    /// Same pattern as BeginFolderMappings: the first element comes from the record's first field
    /// and the container base from ViewDqb.
    /// </summary>
    internal static unsafe std.LibraryIteratorHolder* BeginLibraries(std.ProxyRecord* _this, std.LibraryIteratorHolder* __unnamed001)
    {
        std.ValueView* view = (std.ValueView*)_this;
        InitLibraryHolder(__unnamed001, *(VaultFileSystem.VaultProjectLibrary***)view, (std._Container_base0*)ViewDqb(view));
        std.LibraryIteratorHolder* result = __unnamed001;
        return result;
    }

    /// <summary>
    /// Insertion passes the pointer through ViewLibraryPointer to npr.
    /// </summary>
    internal static unsafe void InsertLibrary(std.ProxyRecord* _this, VaultFileSystem.VaultProjectLibrary** _Val)
    {
        InsertLibraryCore(_this, _Val);
    }

    internal static unsafe void InsertLibraryCore(std.ProxyRecord* _this, VaultFileSystem.VaultProjectLibrary** _Val)
    {
        npr(_this, ViewLibraryPointer(_Val));
    }

    internal static unsafe void ReleaseProxy(std.ProxyRecord* _this)
    {
        nog(_this);
    }

    /// <summary>
    /// The file-version pointer is the record's first field.
    /// </summary>
    internal static unsafe VaultFileSystem.CServerFileVersion* GetServerFileVersion(std.BlockRecord* _this)
    {
        std.ValueGuard* guard = (std.ValueGuard*)_this;
        VaultFileSystem.CServerFileVersion* result = *(VaultFileSystem.CServerFileVersion**)guard;
        return result;
    }

    /// <summary>
    /// Release goes through noi.
    /// </summary>
    internal static unsafe void ReleaseBlockRecord(std.BlockRecord* _this)
    {
        noi(_this);
    }

    /// <summary>
    /// A folder entry is built the same way as a directory, at the same address.
    /// </summary>
    internal static unsafe FolderEntry* ConstructFolderEntry(FolderEntry* _this, ATL.NativeStringBuffer* _path)
    {
        ConstructDirectory((DirectoryInfo*)_this, _path);
        return _this;
    }

    /// <summary>
    /// Same as ConstructFile with the slash fixed to FORWARD_SLASH.
    /// </summary>
    internal static unsafe FolderEntry* ConstructForwardFolderEntry(FolderEntry* _this, ATL.NativeStringBuffer* _path)
    {
        lxp((DirectoryInfo*)_this, _path, DirectoryInfo.eSlashChar.FORWARD_SLASH);
        return _this;
    }

    /// <summary>
    /// With no path given, lxp builds an entry that uses forward slashes.
    /// </summary>
    internal static unsafe FolderEntry* ConstructForwardFolderEntry(FolderEntry* _this)
    {
        lxp((DirectoryInfo*)_this, DirectoryInfo.eSlashChar.FORWARD_SLASH);
        return _this;
    }

    /// <summary>
    /// Directory handles are also built as plain directories at the same address.
    /// </summary>
    internal static unsafe DirectoryHandle* ConstructDirectoryHandle(DirectoryHandle* _this, ATL.NativeStringBuffer* _path)
    {
        ConstructDirectory((DirectoryInfo*)_this, _path);
        return _this;
    }
}
