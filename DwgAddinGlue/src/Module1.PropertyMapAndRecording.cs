/*
 * Provides the low-level helpers a native-interop module uses to walk and grow containers of
 * file-version records, 64-bit integers and property definitions, to manage a case-insensitive
 * string-keyed map, and to move values between native buffers and managed strings or variants.
 * Iterators keep a raw element pointer in their first eight bytes. Equality and advancement work
 * on that word directly, stepping by the same byte size the matching allocation helper multiplies
 * by. Allocation, placement construction and release helpers are paired by element size: a block
 * sized for N elements through mfd is given back through mhk with N times that size. The
 * managed-side helpers resolve property monikers through OleTripplet, parse numeric text with the
 * invariant culture and read optional boolean settings from ConfigurationUtils.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Connectivity.Common;
using Connectivity.ContentSourceProperties.Currency;
using Connectivity.ContentSourceProperties.Utils;
using VaultFileSystem;
using PropertyDefinition = Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition;

internal unsafe partial class Module1
{
    /// <summary>
    /// Negation of AreEqualNativeHandles, so two handles differ exactly when their first 64-bit
    /// words differ.
    /// </summary>
    internal static bool NotEqualNativeHandle(std.NativeHandle* left, std.NativeHandle* _Right)
    {
        return !AreEqualNativeHandles(left, _Right);
    }

    /// <summary>
    /// Fills result from the node nwq returns for the key, paired with the container's list head,
    /// and returns the same result pointer so the call can be chained.
    /// </summary>
    internal static std.NativeHandle* EmplaceWithKey(std.NativeContainer* container, std.NativeHandle* result, ATL.NativeStringBuffer* _Keyval)
    {
        ConstructRsNode(result, nwq(container, _Keyval), GetMeListHead(container));
        return result;
    }

    internal static std.NativeHandle* EmplaceDefault(std.NativeContainer* container, std.NativeHandle* result)
    {
        // The node passed on is the pointer stored in the head's first word, and the head itself
        // is the second argument, so the handle refers to whatever the head currently links to.
        std.NativeNode* head = GetMeListHead(container);
        ConstructRsNode(result, *(std.rs**)head, head);
        return result;
    }

    internal static void ResetContainer(std.GenericElement* many_props)
    {
        nwp(many_props, 0UL);
    }

    internal static bool AreEqualNativeHandles(std.NativeHandle* left, std.NativeHandle* _Right)
    {
        // Only the first 64-bit word of each handle takes part; any bytes after it are ignored.
        return *(long*)left == *(long*)_Right;
    }

    internal static string ToManagedString(std.GenericElement* strUnamaged)
    {
        // new string(char*) copies the characters up to the terminating null, so the managed
        // result stays valid even if the native element later changes.
        return new string(mdy(strUnamaged));
    }

    /// <summary>
    /// Resolves a property moniker into its property-set id, property id and a BOM data type;
    /// returns false when the moniker cannot be resolved.
    /// </summary>
    internal static bool TryGetPropertyInfo(string moniker, ref string propertySetId, ref string propertyId, BOMBuilder.enumPropertyType* dataType)
    {
        // All three outputs are reset before any work, so on failure callers see null ids and the
        // Text type rather than stale values from an earlier call.
        OleTripplet.OleTrippletData d = null;
        d = null;
        propertySetId = null;
        propertyId = null;
        *dataType = BOMBuilder.enumPropertyType.propertyType_Text;
        // Any exception thrown while parsing the moniker is swallowed and treated like a null
        // result, so a malformed moniker yields false instead of propagating.
        try
        {
            d = OleTripplet.OleTrippletData.MonikerToOleTripplet(moniker);
        }
        catch (Exception)
        {
        }
        if (d != null)
        {
            propertySetId = d.PropertySetId;
            propertyId = d.PropertyId;
            // Only the four listed types change the output; any other type keeps the Text default
            // set above, and the method still returns true.
            switch (Utilities.ToPropertyDataType(d.DataType))
            {
                case PropertyDataTypeEnum.BOOLEAN:
                    *dataType = BOMBuilder.enumPropertyType.propertyType_Boolean;
                    break;
                case PropertyDataTypeEnum.DATE:
                    *dataType = BOMBuilder.enumPropertyType.propertyType_Date;
                    break;
                case PropertyDataTypeEnum.NUMBER:
                    *dataType = BOMBuilder.enumPropertyType.propertyType_Number;
                    break;
                case PropertyDataTypeEnum.TEXT:
                    *dataType = BOMBuilder.enumPropertyType.propertyType_Text;
                    break;
            }
            return true;
        }
        return false;
    }

    internal static bool TryParseLong(string strValue)
    {
        // NumberStyles.Any with the invariant culture accepts surrounding whitespace, a sign,
        // group separators and a decimal point, but integral parsing rejects a non-zero fraction:
        // " -42 " and "1,000" succeed, "1.5" fails, and a value beyond the long range fails. A
        // null string returns false, and the parsed number itself is dropped.
        if (long.TryParse(strValue, NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out long l))
            return true;
        return false;
    }

    /// <summary>
    /// Returns 0 whatever the converter state holds.
    /// </summary>
    internal static int ReturnZero(std.ConverterState* state)
    {
        return 0;
    }

    /// <summary>
    /// Returns the constant 6 whatever the converter state holds.
    /// </summary>
    internal static int GetSixState(std.ConverterState* state)
    {
        return 6;
    }

    internal static bool ReturnFalse(std.ConverterState* state)
    {
        return false;
    }

    /// <summary>
    /// Forwards the state, the range bounds and the count unchanged to nyr and returns its result.
    /// </summary>
    internal static int ConvertMultibyte(std.ConverterState* state, _Mbstatet* _State, sbyte* _First1, sbyte* _Last1, ulong _Count)
    {
        return nyr(state, _State, _First1, _Last1, _Count);
    }

    /// <summary>
    /// Sets the output mid pointer to the start of the range, so no input is reported as consumed,
    /// and returns the constant 3.
    /// </summary>
    internal static int SetMidPointer(std.ConverterState* state, _Mbstatet* _State, sbyte* _First2, sbyte* _Last2, sbyte** _Mid2)
    {
        *_Mid2 = _First2;
        return 3;
    }

    internal static bool NotEqualListIterator(std.ListIterator* _Left, std.ListIterator* _Right)
    {
        return !AreIteratorsEqual(_Left, _Right);
    }

    internal static std.ListIterator* AdvanceIterator(std.ListIterator* _this)
    {
        *(long*)_this = *(long*)_this + 496L;
        return _this;
    }

    internal static CServerFileVersion* GetFileVersion(std.ListIterator* _this)
    {
        // Reads the iterator's first word as the current element pointer.
        return *(CServerFileVersion**)_this;
    }

    internal static bool NotEqualListIteratorB(std.ListIteratorB* _Left, std.ListIteratorB* _Right)
    {
        return !AreListIteratorsEqual(_Left, _Right);
    }

    internal static std.GenericElement* GetStringPointer(std.ListIteratorB* _this)
    {
        return *(std.GenericElement**)_this;
    }

    internal static std.ListIterator* AssignIteratorFromVector(std.BlockRecord* _this, std.ListIterator* _result)
    {
        std.ValueGuard* holder = (std.ValueGuard*)_this;
        // The iterator starts at the first pointer stored in the holder, and the holder itself is
        // passed on as the owning container.
        InitIterator(_result, *(CServerFileVersion**)holder, (std._Container_base0*)ForwardPointer(holder));
        return _result;
    }

    internal static void PushBackVersion(std.BlockRecord* _this, CServerFileVersion* _Val)
    {
        PushBackVersionImpl(_this, _Val);
    }

    internal static void PushBackVersionImpl(std.BlockRecord* _this, CServerFileVersion* _Val)
    {
        CServerFileVersion* _Whereraw = nyu(_this, ForwardVersion(_Val));
    }

    internal static void PushBackValue(std.LongVector* _this, long* _Val)
    {
        // The value pointer passes through IdentityLongArg unchanged before the append.
        PushBackValueImpl(_this, IdentityLongArg(_Val));
    }

    internal static void PushBackValueImpl(std.LongVector* _this, long* _Val)
    {
        long* _Whereraw = nyv(_this, ForwardLongPointer(_Val));
    }

    internal static void ClearContainer(std.LongVector* _this)
    {
        nyl(_this);
    }

    internal static std.ListIteratorB* AssignIteratorFromList(std.MeshRecord* _this, std.ListIteratorB* _result)
    {
        std.StringHolder2* holder = (std.StringHolder2*)_this;
        // Same pattern as AssignIteratorFromVector: the first stored element pointer begins the
        // iterator and the holder is given as its container.
        InitListIterator(_result, *(std.GenericElement**)holder, (std._Container_base0*)ForwardTree(holder));
        return _result;
    }

    internal static IDispatch* GetDispatch(DgObject* _this)
    {
        return *(IDispatch**)_this;
    }

    /// <summary>
    /// Hands over the pointer word: the destination takes the source's value and the source is
    /// zeroed, so afterwards only ad holds the pointer.
    /// </summary>
    internal static DgObject* MoveFrom(DgObject* ad, DgObject* cp)
    {
        *(long*)ad = *(long*)cp;
        *(long*)cp = 0L;
        return ad;
    }

    /// <summary>
    /// Zeroes the destination pointer word; the second argument is never read.
    /// </summary>
    internal static DgObject* NullOut(DgObject* ad, void* unused)
    {
        *(long*)ad = 0L;
        return ad;
    }

    internal static bool AreIteratorsEqual(std.ListIterator* _this, std.ListIterator* _Right)
    {
        // CheckIteratorRange does nothing, so iterators are compared by the element address in
        // their first word alone.
        CheckIteratorRange(_this, _Right);
        return *(long*)_this == *(long*)_Right;
    }

    internal static std.ListIterator* InitIterator(std.ListIterator* _this, CServerFileVersion* _Parg, std._Container_base0* _Pvector)
    {
        *(CServerFileVersion**)_this = _Parg;
        mar((std._Iterator_base0*)_this, (void*)_Pvector);
        return _this;
    }

    internal static bool AreListIteratorsEqual(std.ListIteratorB* _this, std.ListIteratorB* _Right)
    {
        CheckListIteratorRange(_this, _Right);
        return *(long*)_this == *(long*)_Right;
    }

    internal static std.ListIteratorB* AdvanceListIteratorBy32(std.ListIteratorB* _this)
    {
        *(long*)_this = *(long*)_this + 32L;
        return _this;
    }

    internal static std.ListIteratorB* InitListIterator(std.ListIteratorB* _this, std.GenericElement* _Parg, std._Container_base0* _Pvector)
    {
        *(std.GenericElement**)_this = _Parg;
        mar((std._Iterator_base0*)_this, (void*)_Pvector);
        return _this;
    }

    internal static void CheckIteratorRange(std.ListIterator* _this, std.ListIterator* _Right)
    {
    }

    internal static void CheckListIteratorRange(std.ListIteratorB* _this, std.ListIteratorB* _Right)
    {
    }

    internal static std.Allocator* GetNodeFromPointer(std.LongVector* _this)
    {
        std.Allocator* _Proxyptr = CastToBlock((std.AllocatorPair*)_this);
        return _Proxyptr;
    }

    internal static void DeallocateBlock(std.Allocator* _this, long* _Ptr, ulong _Count)
    {
        // The byte size given to mhk is derived from _Count, so callers must pass the element
        // count of the block being released. Example: 4 elements release 32 bytes.
        mhk((void*)_Ptr, _Count * 8UL);
    }

    internal static std.Allocator* CastToBlock(std.AllocatorPair* _this)
    {
        return (std.Allocator*)_this;
    }

    internal static std.ValueGuard* ForwardPointer(std.ValueGuard* _Val)
    {
        std.ValueGuard* _Ptr = _Val;
        return _Ptr;
    }

    internal static CServerFileVersion* ForwardVersion(CServerFileVersion* _Arg)
    {
        CServerFileVersion* _Ptr = _Arg;
        return _Ptr;
    }

    internal static std.AllocatorPair* InitializeEmpty(std.AllocatorPair* _this, std._Zero_then_variadic_args_t tag)
    {
        // IdentityBlock returns its argument unchanged; initialisation of the storage is left to
        // nza.
        IdentityBlock((std.Allocator*)_this);
        nza((std.dqg*)_this);
        return _this;
    }

    internal static std.StringHolder2* ForwardTree(std.StringHolder2* _Val)
    {
        std.StringHolder2* _Ptr = _Val;
        return _Ptr;
    }

    internal static void DestroyRange(long* _First, long* _Last, std.Allocator* _Al)
    {
    }

    internal static std.Allocator* IdentityBlock(std.Allocator* _this)
    {
        return _this;
    }

    internal static void ValidateVersionRange(std.BlockRecord* _this, CServerFileVersion* first, CServerFileVersion* last)
    {
    }

    /// <summary>
    /// Grows capacity by half of the current value nzs reports, capped at the maximum nzk reports.
    /// </summary>
    internal static ulong CalculateVersionGrowth(std.BlockRecord* _this, ulong _Newsize)
    {
        ulong _Geometric = nzs(_this);
        ulong _Max = nzk(_this);
        // Testing Geometric > Max - Geometric / 2 avoids computing Geometric + Geometric / 2 when
        // that sum would pass Max or wrap around.
        if (_Geometric > _Max - _Geometric / 2)
            return _Max;
        ulong _Masked = _Geometric + _Geometric / 2;
        // Example: capacity 10 with a request of 12 gives 15; a request of 20 gives 20 because it
        // exceeds the 1.5x step; capacity 0 with a request of 1 gives 1.
        return _Masked < _Newsize ? _Newsize : _Masked;
    }

    internal static CServerFileVersion* AllocateVersions(std.ServerVersionList* _this, ulong _Count)
    {
        // GetAllocationSize turns the count into bytes and checks it against the limit before
        // multiplying.
        CServerFileVersion* _Ptr = (CServerFileVersion*)mfd(GetAllocationSize(_Count));
        return _Ptr;
    }

    internal static void ValidatePointerRange(std.LongVector* _this, long* first, long* last)
    {
    }

    /// <summary>
    /// Same growth rule as CalculateVersionGrowth, with nzu giving the current capacity and nzq the
    /// maximum. Example: capacity 8, request 9 gives 12.
    /// </summary>
    internal static ulong CalculateLongGrowth(std.LongVector* _this, ulong _Newsize)
    {
        ulong _Oldcapacity = nzu(_this);
        ulong _Max = nzq(_this);
        if (_Oldcapacity > _Max - _Oldcapacity / 2)
            return _Max;
        ulong _Masked = _Oldcapacity + _Oldcapacity / 2;
        return _Masked < _Newsize ? _Newsize : _Masked;
    }

    internal static long* AllocateLongs(std.Allocator* _this, ulong _Count)
    {
        // The byte count comes from GetMaxAllocationCount and is handed to mfd.
        long* _Ptr = (long*)mfd(GetMaxAllocationCount(_Count));
        return _Ptr;
    }

    internal static std.ServerVersionList* CastToVersionBlock(std.BlockRecord* _this)
    {
        return CastToVersionBlockNode((std.ServerVersionListBase*)_this);
    }

    internal static ulong GetMaxVersionCount(std.ServerVersionList* list)
    {
        // Matches the constant GetAllocationSize checks; this limit times 496 is
        // 18446744073709551600, which still fits in a ulong.
        return 37191016277640225;
    }

    internal static std.Allocator* CastToLongBlock(std.LongVector* _this)
    {
        return CastToLongBlockNode((std.AllocatorPair*)_this);
    }

    internal static ulong GetMaxLongCount(std.Allocator* allocator)
    {
        // Fixed limit independent of the allocator; times 8 bytes it is 18446744073709551608,
        // within a ulong.
        return 2305843009213693951;
    }

    internal static std.ServerVersionList* CastToVersionBlockNode(std.ServerVersionListBase* _this)
    {
        return (std.ServerVersionList*)_this;
    }

    internal static std.Allocator* CastToLongBlockNode(std.AllocatorPair* _this)
    {
        return (std.Allocator*)_this;
    }

    internal static void ConstructVersionAt(std.ServerVersionList* allocator, CServerFileVersion* _Ptr, CServerFileVersion* _Val)
    {
        // @new is given 496 bytes and the target address, and the slot it returns is filled from
        // the source record by MergeFileVersions.
        MergeFileVersions((CServerFileVersion*)@new(496UL, ToVoidPointer(_Ptr)), ForwardVersion(_Val));
    }

    internal static CServerFileVersion* DereferenceVersion(CServerFileVersion** _It)
    {
        CServerFileVersion* _Ptr = _It[0];
        return _Ptr;
    }

    internal static void ConstructLongAt(long* _Obj, long* _Val)
    {
        *(long*)@new(8UL, ToVoidFromLong(IdentityLong(_Obj))) = *ForwardLongPointer(_Val);
    }

    internal static long* IdentityLongPointer(long* _Ptr)
    {
        return _Ptr;
    }

    internal static void ConstructLongInBlock(std.Allocator* allocator, long* _Ptr, long* _Val)
    {
        *(long*)@new(8UL, ToVoidFromLong(_Ptr)) = *ForwardLongPointer(_Val);
    }

    internal static long* DereferenceLong(long** _It)
    {
        long* _Ptr = _It[0];
        return _Ptr;
    }

    internal static ulong GetAllocationSize(ulong _Count)
    {
        // Counts above the limit reach mfo before the multiplication. Example: a count of 2 yields
        // 992 bytes.
        if (_Count > 37191016277640225UL)
            mfo();
        ulong _Size = _Count * 496UL;
        return _Size;
    }

    internal static void* ToVoidPointer(CServerFileVersion* _It)
    {
        return (void*)_It;
    }

    internal static CServerFileVersion* IdentityVersion(CServerFileVersion* _Arg)
    {
        CServerFileVersion* _Ptr = _Arg;
        return _Ptr;
    }

    internal static long* IdentityLong(long* _Val)
    {
        long* _Ptr = _Val;
        return _Ptr;
    }

    internal static void* ToVoidFromLong(long* _It)
    {
        return (void*)_It;
    }

    internal static long* DereferenceLongPointer(long** _Val)
    {
        long* _Ptr = _Val[0];
        return _Ptr;
    }

    internal static CServerFileVersion* ForwardVersionAlias(CServerFileVersion* _Arg)
    {
        CServerFileVersion* _Ptr = _Arg;
        return _Ptr;
    }

    internal static void ConstructVersionFromCopy(std.ServerVersionList* allocator, CServerFileVersion* _Ptr, CServerFileVersion* _Val)
    {
        // Same construction as ConstructVersionAt; the source passes through ForwardVersionAlias
        // instead of ForwardVersion.
        MergeFileVersions((CServerFileVersion*)@new(496UL, ToVoidPointer(_Ptr)), ForwardVersionAlias(_Val));
    }

    internal static CServerFileVersion* IdentityVersionCopy(CServerFileVersion* _Arg)
    {
        CServerFileVersion* _Ptr = _Arg;
        return _Ptr;
    }

    internal static void ConstructVersionFromCopyAlias(std.ServerVersionList* allocator, CServerFileVersion* _Ptr, CServerFileVersion* _Val)
    {
        // Same construction again, with the source passed through IdentityVersionCopy.
        MergeFileVersions((CServerFileVersion*)@new(496UL, ToVoidPointer(_Ptr)), IdentityVersionCopy(_Val));
    }

    internal static long* MinLongPointer(long* _Left, long* _Right)
    {
        // Chooses by the values pointed to, not by address, and returns the left pointer when the
        // values are equal, because only a strictly smaller right value selects the right.
        long* _Fmax = *_Right < *_Left ? _Right : _Left;
        return _Fmax;
    }

    internal static void* PlacementNew(ulong size, void* _Where, global::PlacementNew.__clr_placement_new_t tag)
    {
        // Size and tag are ignored and the caller's address is returned, so the object is built in
        // memory the caller already owns.
        void* _Ptr = _Where;
        return _Ptr;
    }

    internal static long* IdentityLongArg(long* _Arg)
    {
        long* _Ptr = _Arg;
        return _Ptr;
    }

    internal static sbyte* MoveCharacters(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        // memmove copies correctly even when source and destination overlap, and the destination
        // pointer is returned.
        memmove((void*)_First1, (void*)_First2, _Count);
        return _First1;
    }

    internal static sbyte* GetStringBuffer(std.AanNode* _this)
    {
        sbyte* _Ptr = (sbyte*)_this;
        // When mdf reports true for the node, the buffer address is read from the node's first
        // word and passed through mdg; otherwise the characters start at the node address itself.
        if (mdf(_this))
            _Ptr = mdg(*(sbyte**)_this);
        return _Ptr;
    }

    internal static sbyte* FillCharacters(sbyte* _First, ulong _Count, sbyte _Ch)
    {
        // memset stores _Ch in each of _Count bytes and returns _First, so the returned pointer is
        // the start of the filled range.
        sbyte* _Ptr = (sbyte*)memset((void*)_First, _Ch, _Count);
        return _Ptr;
    }

    internal static void NoOpCharPointers(sbyte** _First, sbyte** _Last)
    {
    }

    internal static std.AllocatorAam* IdentityAam(std.AllocatorAam* _this)
    {
        return _this;
    }

    internal static std.AbsNode* InitStringBase(std.AbsNode* _this, std._Zero_then_variadic_args_t tag)
    {
        // IdentityAam returns its argument unchanged; the node setup itself is done by mck.
        IdentityAam((std.AllocatorAam*)_this);
        mck((std.AanNode*)_this);
        return _this;
    }

    internal static sbyte* GetStringData(std.GfNode* _this)
    {
        // Reads the characters through mdh, with the node viewed as AanNode.
        sbyte* _Ptr = mdh((std.AanNode*)_this);
        return _Ptr;
    }

    internal static bool IsLessNoCase(StringNoCaseLess* comparer, std.GenericElement* _Left, std.GenericElement* _Right)
    {
        // A strict ordering: true only when the left string sorts before the right ignoring case,
        // so two strings that differ only in case are neither less than the other.
        return CompareWideIgnoreCase(mdy(_Left), mdy(_Right)) < 0;
    }

    internal static void ClearMap(std.StringMap* _this)
    {
        ClearTreeNodes((std.PropertyMap*)_this);
    }

    internal static bool WriteBoolFlag()
    {
        // Returns whatever ContentSourcePropertyUtils.WriteBoolPropertyAsNumber reports, with no
        // caching.
        return Connectivity.Request.Document.Internal.Utils.ContentSourcePropertyUtils.WriteBoolPropertyAsNumber();
    }

    internal static bool IsNumericString(std.GenericElement* strValue)
    {
        string a = null;
        // Converting first lets TryParseLong apply its invariant-culture rules, so "1,000" counts
        // as numeric while "1.5" does not.
        a = ToManagedString(strValue);
        return TryParseLong(a);
    }

    internal static void NoOpVaultPath(std.GenericElement* strVaultPath)
    {
    }

    internal static void NoOpVaultProject(VaultProject* project)
    {
    }

    internal static void NoOpFullPath(ATL.NativeStringBuffer* fullPath)
    {
    }

    internal static void ResetState()
    {
    }

    internal static void NoOpInputs(std.GenericElement* inputs)
    {
    }

    internal static bool IsFeatureDisabled()
    {
        // Constant false.
        return false;
    }

    internal static bool IsLegacyMode()
    {
        // Constant false.
        return false;
    }

    internal static void SetValue(std.GenericElement* key, std.GenericElement* value)
    {
    }

    internal static void SetNamespacedString(std.GenericElement* namespaceTag, std.GenericElement* key, std.GenericElement* value)
    {
    }

    internal static void SetNamespacedPointer(std.GenericElement* namespaceTag, std.GenericElement* key, char* value)
    {
    }

    internal static void SetNamespacedUlong(std.GenericElement* namespaceTag, std.GenericElement* key, ulong value)
    {
    }

    internal static void SetNamespacedInt(std.GenericElement* namespaceTag, std.GenericElement* key, int value)
    {
    }

    internal static void SetNamespacedDouble(std.GenericElement* namespaceTag, std.GenericElement* key, double value)
    {
    }

    internal static void SetNamespacedBool(std.GenericElement* namespaceTag, std.GenericElement* key, bool value)
    {
    }

    internal static void SetTaggedString(std.GenericElement* namespaceTag, std.GenericElement* key, std.GenericElement* value)
    {
    }

    internal static void SetTaggedPointer(std.GenericElement* namespaceTag, std.GenericElement* key, char* value)
    {
    }

    internal static void SetTaggedInt(std.GenericElement* namespaceTag, std.GenericElement* key, int value)
    {
    }

    internal static void SetTaggedUlong(std.GenericElement* namespaceTag, std.GenericElement* key, ulong value)
    {
    }

    internal static void SetTaggedBool(std.GenericElement* namespaceTag, std.GenericElement* key, bool value)
    {
    }

    internal static int GetNamespacedInt(std.GenericElement* namespaceTag, std.GenericElement* key)
    {
        // Returns 0 for any tag and key.
        return 0;
    }

    internal static bool GetNamespacedBool(std.GenericElement* namespaceTag, std.GenericElement* key)
    {
        // Returns false for any tag and key.
        return false;
    }

    internal static double GetNamespacedDouble(std.GenericElement* namespaceTag, std.GenericElement* key)
    {
        // Returns 0 for any tag and key.
        return 0;
    }

    internal static void MangObjectToUnMangVariant(object managedObj, _variant_t* unmangVariant)
    {
        // VariantInit puts the target into an empty state before Marshal.GetNativeVariantForObject
        // writes the converted value into it; a null object gives an empty variant.
        VariantInit((tagVARIANT*)unmangVariant);
        nint a = (IntPtr)(void*)unmangVariant;
        Marshal.GetNativeVariantForObject(managedObj, a);
    }

    internal static void NoOpPropertySystem(std.TextureRecord* fileVersions, std.StringHolder* propertySystemNames)
    {
    }

    internal static bool TryGetConfigBool(ATL.NativeStringBuffer* key, bool* val)
    {
        bool b;
        // The key is converted from the native string buffer through prf; a null result means the
        // setting is absent.
        bool? configured = ConfigurationUtils.GetBool(new string(prf((ATL.KjString*)key)));
        // *val is written only when the setting exists, so when it is absent the caller's prior
        // value stays and the method returns false. Example: an unset key leaves *val as passed
        // and returns false; a key set to false writes false and also returns false.
        if (configured != null)
        {
            *val = configured.Value;
            if (*val)
            {
                b = true;
            }
            else
            {
                b = false;
            }
        }
        else
        {
            b = false;
        }
        return b;
    }

    internal static void AddPropertyDefinition(std.DimensionRecord* _this, PropertyDefinition* _Val)
    {
        AddPropertyDefinitionImpl(_this, _Val);
    }

    internal static void AddPropertyDefinitionImpl(std.DimensionRecord* _this, PropertyDefinition* _Val)
    {
        // The definition reaches oef unchanged through IdentityPropertyDef.
        PropertyDefinition* _Added = oef(_this, IdentityPropertyDef(_Val));
    }

    internal static void ClearPropertyDefinitions(std.DimensionRecord* _this)
    {
        // Clearing is done entirely by ods.
        ods(_this);
    }

    internal static std.StringMap* AssignMap(std.StringMap* _this, std.StringMap* _Right)
    {
        // Both maps, viewed as PropertyMap, go to odv, and the destination is returned for
        // chaining.
        odv((std.PropertyMap*)_this, (std.PropertyMap*)IdentityMap(_Right));
        return _this;
    }

    internal static void ClearTreeNodes(std.PropertyMap* _this)
    {
        // Head and sentinel are both casts of the same map pointer, and oem is given the pair.
        std.drr* _Scary = GetNodeHead(_this);
        oem(_Scary, GetNodeSentinel(_this));
    }

    internal static std.wh* ConstructStringFromValue(std.fm* _this, std.wh* _Result, std.GenericElement* _Val)
    {
        // The source element passes through ForwardGeSource before oen builds the result, which is
        // returned for chaining.
        oen(_this, _Result, ForwardGeSource(_Val));
        return _Result;
    }

    internal static std.PropertyDefVector* CastToVectorBase(std.DimensionRecord* _this)
    {
        std.PropertyDefVector* _Ptr = CastToVectorNode((std.drt*)_this);
        return _Ptr;
    }

    internal static std.drr* GetNodeHead(std.PropertyMap* _this)
    {
        std.drr* _Ptr = IdentityNodeBase((std.drr*)_this);
        return _Ptr;
    }

    internal static std.MapNodeSentinel* GetNodeSentinel(std.PropertyMap* _this)
    {
        std.MapNodeSentinel* _Ptr = CastToSentinel((std.dru*)_this);
        return _Ptr;
    }

    internal static std.PropertyDefVector* CastToVectorNode(std.drt* _this)
    {
        std.PropertyDefVector* _Ptr = (std.PropertyDefVector*)_this;
        return _Ptr;
    }

    internal static void DeallocatePropertyDefs(std.PropertyDefVector* _this, PropertyDefinition* _Ptr, ulong _Count)
    {
        // Releases 112 bytes per definition, the same size ReleasePropertyDefs frees for a single
        // one.
        mhk((void*)_Ptr, _Count * 112UL);
    }

    internal static std.MapNodeSentinel* CastToSentinel(std.dru* _this)
    {
        std.MapNodeSentinel* _Ptr = (std.MapNodeSentinel*)_this;
        return _Ptr;
    }

    internal static StringNoCaseLess* AssignComparer(std.PropertyMap* _this, StringNoCaseLess* _Result)
    {
        // The comparer view is computed but not stored; _Result is returned as given.
        GetComparerBase(_this);
        return _Result;
    }

    internal static StringNoCaseLess* GetComparerBase(std.PropertyMap* _this)
    {
        StringNoCaseLess* _Ptr = CastToComparer((std.drv*)_this);
        return _Ptr;
    }

    internal static StringNoCaseLess* CastToComparer(std.drv* _this)
    {
        StringNoCaseLess* _Ptr = (StringNoCaseLess*)_this;
        return _Ptr;
    }

    internal static PropertyDefinition* IdentityPropertyDef(PropertyDefinition* _Arg)
    {
        PropertyDefinition* _Ptr = _Arg;
        return _Ptr;
    }

    internal static std.PropertyDefVector* IdentityVectorNode(std.PropertyDefVector* _Arg)
    {
        std.PropertyDefVector* _result = _Arg;
        return _result;
    }

    internal static PropertyDefinition* ExchangePropertyDef(PropertyDefinition** _Val, void** _New_val)
    {
        PropertyDefinition* __result_ptr;
        // Stores the first pointer from _New_val into _Val[0] and returns the pointer that was
        // there before.
        PropertyDefinition* _Ptr = _Val[0];
        _Val[0] = (PropertyDefinition*)_New_val[0];
        __result_ptr = _Ptr;
        return __result_ptr;
    }

    internal static std.drt* ConstructPairTree(std.drt* _this, std._One_then_variadic_args_t tag, std.PropertyDefVector* _Val1, PropertyDefinition** first, PropertyDefinition** last, PropertyDefinition** end)
    {
        IdentityVectorBase(_Val1);
        // The first, last and end slots are read through IdentityPropertyDefPointer and passed to
        // oey with the tree viewed as dsb; _Val1 only passes through IdentityVectorBase.
        oey((std.dsb*)_this, *IdentityPropertyDefPointer(first), *IdentityPropertyDefPointer(last), *IdentityPropertyDefPointer(end));
        return _this;
    }

    internal static std.drt* ConstructEmptyTree(std.drt* _this, std._Zero_then_variadic_args_t tag)
    {
        // ResetNode returns its argument unchanged, so all setup happens in oey.
        ResetNode((std.PropertyDefVector*)_this);
        oey((std.dsb*)_this);
        return _this;
    }

    internal static std.StringMap* IdentityMap(std.StringMap* _Arg)
    {
        std.StringMap* _result = _Arg;
        return _result;
    }

    internal static std.drr* IdentityNodeBase(std.drr* _Val)
    {
        return _Val;
    }

    internal static std.MapNodeSentinel* IdentityNodeSentinel(std.MapNodeSentinel* _Arg)
    {
        std.MapNodeSentinel* _result = _Arg;
        return _result;
    }

    internal static std.drv* ConstructMapEntry(std.drv* _this, std._One_then_variadic_args_t tag, StringNoCaseLess* _Val1, std._One_then_variadic_args_t* arg2, std.MapNodeSentinel* arg3)
    {
        ForwardCaseLessString(_Val1);
        // The sentinel argument is taken from what mah returns for arg2 and forwarded with arg3 to
        // ConstructNodeFromSentinel.
        ConstructNodeFromSentinel((std.dru*)_this, *mah(arg2), IdentitySentinel(arg3));
        return _this;
    }

    internal static std.drv* ConstructMapEntryEmpty(std.drv* _this, std._One_then_variadic_args_t tag, StringNoCaseLess* _Val1, std._Zero_then_variadic_args_t* arg2)
    {
        ForwardCaseLessArg(_Val1);
        // Like ConstructMapEntry, but builds an empty node from what mai returns for arg2.
        ConstructEmptyNode((std.dru*)_this, *mai(arg2));
        return _this;
    }

    internal static void SwapIterators(std.MapNodeBlock** _Left, std.MapNodeBlock** _Right)
    {
        ofl(_Left, _Right);
    }

    internal static std.PropertyDefVector* CopyNodeFrom(std.PropertyDefVector* _result, std.PropertyDefVector* other)
    {
        return _result;
    }

    internal static std.PropertyDefVector* ResetNode(std.PropertyDefVector* _result)
    {
        return _result;
    }

    internal static std.MapNodeBlock* AllocateNodes(std.MapNodeSentinel* _this, ulong _Count)
    {
        // mag turns the node count into a byte size before mfd is called.
        std.MapNodeBlock* _Ptr = (std.MapNodeBlock*)mfd(mag(_Count));
        return _Ptr;
    }

    internal static void DestroyVectorNode(std.dsc* _this)
    {
        ofd((std.dsa*)_this);
    }

    internal static std.MapNodeSentinel* GetSentinelFromPointer(std.PropertyMap* _this)
    {
        std.MapNodeSentinel* _Ptr = CastToSentinelNode((std.dru*)_this);
        return _Ptr;
    }

    internal static ulong GetMaxNodeCount(std.MapNodeSentinel* sentinel)
    {
        // This limit times the 128 bytes per node used when releasing is 18446744073709551488,
        // which fits in a ulong.
        return 144115188075855871;
    }

    internal static void DeallocateNodes(std.MapNodeSentinel* _this, std.MapNodeBlock* _Ptr, ulong _Count)
    {
        // Count times 128 bytes; pass the count of the block being released.
        mhk((void*)_Ptr, _Count * 128UL);
    }

    internal static std.MapNodeSentinel* CastToSentinelNode(std.dru* _this)
    {
        std.MapNodeSentinel* _Ptr = (std.MapNodeSentinel*)_this;
        return _Ptr;
    }

    internal static std.dru* ConstructNodeFromSentinel(std.dru* _this, std._One_then_variadic_args_t tag, std.MapNodeSentinel* _Val1)
    {
        IdentitySentinel(_Val1);
        // The sentinel only passes through IdentitySentinel; ogv does the setup with the node
        // viewed as drr.
        ogv((std.drr*)_this);
        return _this;
    }

    internal static std.dru* ConstructEmptyNode(std.dru* _this, std._Zero_then_variadic_args_t tag)
    {
        // ResetSentinel returns its argument unchanged before ogv runs.
        ResetSentinel((std.MapNodeSentinel*)_this);
        ogv((std.drr*)_this);
        return _this;
    }

    internal static std.PropertyDefVector* IdentityVectorBase(std.PropertyDefVector* _Arg)
    {
        std.PropertyDefVector* _result = _Arg;
        return _result;
    }

    internal static PropertyDefinition** IdentityPropertyDefPointer(PropertyDefinition** _Arg)
    {
        PropertyDefinition** _result = _Arg;
        return _result;
    }

    internal static std.NodeLink* AssignStringKey(std.NodeLink* _Result, std.GenericElement* _Keyval)
    {
        // The key pointer is forwarded unchanged to InitExactArgsPair, and _Result is returned.
        InitExactArgsPair(_Result, ForwardGePointer(_Keyval));
        return _Result;
    }

    internal static std.UkKey* IdentityUk(std.UkKey* _Arg)
    {
        std.UkKey* _result = _Arg;
        return _result;
    }

    internal static PropertyDefinition* IdentityPropertyDefPtr(PropertyDefinition* _Ptr)
    {
        PropertyDefinition* __result_ptr = _Ptr;
        return __result_ptr;
    }

    internal static void DeallocatePropertyDef(std.PropertyDefVector* allocator, PropertyDefinition* _Ptr)
    {
        // Flags of 0 run only the contents release in ReleasePropertyDefs; the 112 bytes
        // themselves are not freed here.
        ReleasePropertyDefs(_Ptr, 0U);
    }

    internal static std.MapNodeSentinel* IdentitySentinel(std.MapNodeSentinel* _Arg)
    {
        std.MapNodeSentinel* _result = _Arg;
        return _result;
    }

    internal static void AssignIteratorValue(std.MapNodeBlock** _Obj, std.MapNodeBlock** _Val)
    {
        *(long*)@new(8UL, DrxIteratorToVoid(ForwardDrxHead(_Obj))) = *(long*)ForwardDrxSlotCopy(_Val);
    }

    internal static void NoOpIteratorPair(std.MapNodeBlock** _Obj)
    {
    }

    internal static std.HeaderNode* IdentityHeader(std.HeaderNode* _Val)
    {
        std.HeaderNode* _result = _Val;
        return _result;
    }

    internal static void DeallocateHeader(std.MapNodeSentinel* allocator, std.HeaderNode* _Ptr)
    {
        // Flags of 0 run only ogm in ReleaseHeader; the 96 bytes are not freed here.
        ReleaseHeader(_Ptr, 0U);
    }

    internal static std.MapNodeBlock* ExchangeIterators(std.MapNodeBlock** _Val, void** _New_val)
    {
        std.MapNodeBlock* __result_ptr;
        // Same exchange as ExchangePropertyDef for node blocks: the new value is stored and the
        // previous one returned.
        std.MapNodeBlock* _Ptr = _Val[0];
        _Val[0] = (std.MapNodeBlock*)_New_val[0];
        __result_ptr = _Ptr;
        return __result_ptr;
    }

    internal static std.MapNodeSentinel* CopySentinel(std.MapNodeSentinel* _result, std.MapNodeSentinel* other)
    {
        return _result;
    }

    internal static void* ReleasePropertyDefs(PropertyDefinition* _this, uint _Flags)
    {
        // Contents are released first; bit 0 of _Flags then decides whether the 112-byte storage
        // is freed too. Example: flags 1 releases and frees, flags 0 only releases.
        ReleasePropertyDefinition(_this);
        if ((_Flags & 1) != 0)
            delete((void*)_this, 112UL);

        return (void*)_this;
    }

    internal static void* ReleaseHeader(std.HeaderNode* _this, uint _Flags)
    {
        // ogm runs first; bit 0 of _Flags then decides whether the 96-byte header storage is
        // freed.
        ogm(_this);
        if ((_Flags & 1) != 0)
            delete((void*)_this, 96UL);

        return (void*)_this;
    }

    internal static void DestroyFieldMap(std.ProfileData* _this)
    {
        // Teardown is done entirely by law, with the record viewed as fm.
        law((std.fm*)_this);
    }

    internal static void NoOpPropertyRange(std.DimensionRecord* _this, PropertyDefinition* first, PropertyDefinition* last)
    {
    }

    internal static ulong CalculateVectorGrowth(std.DimensionRecord* _this, ulong _Newsize)
    {
        // Same growth rule as the other growth helpers, with ogz giving the current capacity and
        // ogt the maximum.
        ulong _Geometric = ogz(_this);
        ulong _Max = ogt(_this);
        if (_Geometric > _Max - _Geometric / 2)
            return _Max;
        ulong _Masked = _Geometric + _Geometric / 2;
        return _Masked < _Newsize ? _Newsize : _Masked;
    }

    internal static PropertyDefinition* AllocatePropertyDefs(std.PropertyDefVector* _this, ulong _Count)
    {
        // CalcPropertyNodeBytes turns the count into bytes for mfd.
        PropertyDefinition* _Ptr = (PropertyDefinition*)mfd(CalcPropertyNodeBytes(_Count));
        return _Ptr;
    }

    internal static std.drr* GetNodeBaseFromHolder(std.PropertyMap* _this)
    {
        std.drr* _Ptr = ForwardDrrPointer((std.drr*)_this);
        return _Ptr;
    }

    internal static void DeallocateNodeBlock(std.MapNodeSentinel* _Al, std.MapNodeBlock* _Ptr, ulong _Count)
    {
        // Same size rule as DeallocateNodes: _Count times 128 bytes.
        mhk((void*)_Ptr, _Count * 128UL);
    }

    internal static std.MapNodeSentinel* ResetSentinel(std.MapNodeSentinel* _result)
    {
        // Returns its argument unchanged.
        return _result;
    }
}
