/*
 * These are thin static helpers on the partial Module1 class that sit between the add-in's code,
 * native container storage and the Vault explorer application. Most of them reinterpret pointers,
 * return their argument unchanged, or construct an element in caller-provided storage through
 * PlacementNew, which returns the target address and allocates nothing. Element sizes are fixed in
 * the arithmetic: 112 bytes per PropertyDefinition, 56 per SearchCondition, 8 per long, and 24 or
 * 1080 for other iterator steps. The remaining wrappers reach the explorer application singleton,
 * or route calls through an ApprenticeProcess to the ApprenticeServiceProxy inside an
 * ApprenticeServiceProxyHolder, whose pointer is stored in the process's first 64-bit field.
 */
using Connectivity.Common.Vault;
using Connectivity.Explorer.Framework;

internal partial class Module1
{
	/// <summary>
	/// Only the pointer type changes, through CastDrtToDrq. Nothing is copied or checked, so record
	/// must already point at storage laid out as a PropertyDefVector.
	/// </summary>
	internal static unsafe std.PropertyDefVector* ViewAsDrqFromDro(std.DimensionRecord* record)
	{
		std.PropertyDefVector* result = CastDrtToDrq((std.drt*)record);
		return result;
	}

	/// <summary>
	/// Returns the same fixed bound whatever vector is passed. CalcPropertyNodeBytes checks counts
	/// against this constant, so the two values must stay equal.
	/// </summary>
	internal static unsafe ulong GetMaxElementCount(std.PropertyDefVector* vector)
	{
		ulong result = 164703072086692425ul;
		return result;
	}

	/// <summary>
	/// A plain reinterpretation. The caller must guarantee that source points at memory with the
	/// PropertyDefVector layout.
	/// </summary>
	internal static unsafe std.PropertyDefVector* CastDrtToDrq(std.drt* source)
	{
		std.PropertyDefVector* result = (std.PropertyDefVector*)source;
		return result;
	}

	/// <summary>
	/// An identity forwarder, as are the other Forward* helpers here. It returns its argument
	/// unchanged and has no runtime effect.
	/// </summary>
	internal static unsafe std.MapNodeBlock** ForwardDrxSlot(std.MapNodeBlock** _Arg)
	{
		std.MapNodeBlock** result = _Arg;
		return result;
	}

	/// <summary>
	/// Constructs a PropertyDefinition in place at _Ptr. PlacementNew ignores the 112 size and
	/// returns _Ptr, then MergePropertyDefinitions fills that storage from value. allocator is not
	/// used, and _Ptr must address at least 112 bytes that the caller owns.
	/// </summary>
	internal static unsafe void EmplacePropertyNode(std.PropertyDefVector* allocator, Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* _Ptr, Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* value)
	{
		MergePropertyDefinitions((Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition*)PlacementNew(112ul, PropertyPointerToVoid(_Ptr), default(aa.__clr_placement_new_t)), IdentityPropertyDef(value));
	}

	/// <summary>
	/// Reads the element pointer held in the slot, so _It itself must not be null.
	/// </summary>
	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* DereferencePropertyIterator(Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition** _It)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* result = *_It;
		return result;
	}

	internal static unsafe std.GenericElement* CastToGe(std.HeaderNode* _Val)
	{
		std.GenericElement* result = (std.GenericElement*)_Val;
		return result;
	}

	internal static unsafe std.MapNodeBlock** ForwardDrxSlotCopy(std.MapNodeBlock** _Arg)
	{
		std.MapNodeBlock** result = _Arg;
		return result;
	}

	/// <summary>
	/// Delegates to InitExactArgsPairWithValue. None of the callees shown read the tag local, which
	/// only selects the overload.
	/// </summary>
	internal static unsafe std.NodeLink* InitExactArgsPair(std.NodeLink* self, std.GenericElement* _This_arg)
	{
		std._Exact_args_t tag;
		InitExactArgsPairWithValue(self, tag, ForwardGePointer(_This_arg));
		return self;
	}

	internal static unsafe std.piecewise_construct_t* ForwardPiecewiseTag(std.piecewise_construct_t* _Arg)
	{
		std.piecewise_construct_t* result = _Arg;
		return result;
	}

	internal static unsafe std.NodeLink* ForwardPairPointer(std.NodeLink* _Arg)
	{
		std.NodeLink* result = _Arg;
		return result;
	}

	internal static unsafe std.UkKey* ForwardUkPointer(std.UkKey* _Arg)
	{
		std.UkKey* result = _Arg;
		return result;
	}

	/// <summary>
	/// Copies the 64-bit link stored at source into the slot at _Obj. PlacementNew returns the
	/// address of _Obj unchanged, so this is a raw pointer copy and no node is constructed.
	/// </summary>
	internal static unsafe void CopyDrxLinkIntoNode(std.MapNodeBlock** _Obj, std.MapNodeBlock** source)
	{
		*(long*)PlacementNew(8ul, DrxIteratorToVoid(ForwardDrxHead(_Obj)), default(aa.__clr_placement_new_t)) = *(long*)ForwardDrxSource(source);
	}

	internal static unsafe std.MapNodeBlock** ForwardDrxLink(std.MapNodeBlock** _Arg)
	{
		std.MapNodeBlock** result = _Arg;
		return result;
	}

	/// <summary>
	/// Stores *_New_val into *_Val and returns what was there before. The old value is read first
	/// because the store overwrites it: with *_Val = A and *_New_val = B, afterwards *_Val is B and
	/// the result is A.
	/// </summary>
	internal static unsafe std.MapNodeBlock* ExchangeDrxLink(std.MapNodeBlock** _Val, std.MapNodeBlock** _New_val)
	{
		std.MapNodeBlock* result;
		std.MapNodeBlock* previous = *_Val;
		*_Val = *_New_val;
		result = previous;
		return result;
	}

	/// <summary>
	/// Uses the same in-place pattern as EmplacePropertyNode for a 32-byte GenericElement. mer
	/// gives the address of _Ptr, PlacementNew returns it, and ysq initializes it from value.
	/// allocator is not used.
	/// </summary>
	internal static unsafe void EmplaceGeNode(std.od* allocator, std.GenericElement* _Ptr, std.GenericElement* value)
	{
		ysq((std.GenericElement*)PlacementNew(32ul, mer(_Ptr), default(aa.__clr_placement_new_t)), ForwardGePointer(value));
	}

	internal static unsafe std.MapNodeBlock** ForwardDrxHead(std.MapNodeBlock** _Val)
	{
		std.MapNodeBlock** result = _Val;
		return result;
	}

	internal static unsafe void* DrxIteratorToVoid(std.MapNodeBlock** _It)
	{
		void* result = (void*)_It;
		return result;
	}

	/// <summary>
	/// Computes the byte size of a PropertyDefinition array at 112 bytes per element. For example,
	/// 3 elements give 336 bytes and 0 elements give 0.
	/// </summary>
	internal static ulong CalcPropertyNodeBytes(ulong _Count)
	{
		ulong byteCount;
		// A count above the limit that GetMaxElementCount returns makes the code call mfo before
		// the multiplication.
		if (_Count > 164703072086692425ul)
		{
			mfo();
		}
		byteCount = _Count * 112ul;
		return byteCount;
	}

	internal static unsafe std.drr* ForwardDrrPointer(std.drr* _Val)
	{
		std.drr* result = _Val;
		return result;
	}

	internal static unsafe void* PropertyPointerToVoid(Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* _It)
	{
		void* result = (void*)_It;
		return result;
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* ForwardPropertyPointer(Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* _Arg)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* result = _Arg;
		return result;
	}

	/// <summary>
	/// TagExactArgs only returns self. The real effect is StoreGeValue writing _This_arg into the
	/// first pointer-sized field of self, where ReadPairFirst later reads it.
	/// </summary>
	internal static unsafe std.NodeLink* InitExactArgsPairWithValue(std.NodeLink* self, std._Exact_args_t exactArgs, std.GenericElement* _This_arg)
	{
		std._Exact_args_t tag;
		TagExactArgs((std.UkKey*)self, tag);
		StoreGeValue((std.dsk*)self, ForwardGePointer(_This_arg));
		return self;
	}

	internal static unsafe void* DshToVoid(std.HeaderNode* _It)
	{
		void* result = (void*)_It;
		return result;
	}

	internal static unsafe std.MapNodeBlock** ForwardDrxSource(std.MapNodeBlock** _Arg)
	{
		std.MapNodeBlock** result = _Arg;
		return result;
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* ForwardPropertySource(Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* _Arg)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* result = _Arg;
		return result;
	}

	/// <summary>
	/// Same in-place construction as EmplacePropertyNode, except that yuw initializes the 112-byte
	/// slot from ForwardPropertySource(value) instead of MergePropertyDefinitions.
	/// </summary>
	internal static unsafe void EmplacePropertyNodeMove(std.PropertyDefVector* allocator, Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* _Ptr, Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* value)
	{
		yuw((Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition*)PlacementNew(112ul, PropertyPointerToVoid(_Ptr), default(aa.__clr_placement_new_t)), ForwardPropertySource(value));
	}

	internal static unsafe std.UkKey* TagExactArgs(std.UkKey* self, std._Exact_args_t tag)
	{
		return self;
	}

	/// <summary>
	/// Writes the pointer at offset 0 of self, the offset ReadPairFirst reads. It returns self so
	/// the call can be chained.
	/// </summary>
	internal static unsafe std.dsk* StoreGeValue(std.dsk* self, std.GenericElement* _Arg)
	{
		*(std.GenericElement**)self = ForwardGePointer(_Arg);
		return self;
	}

	internal static unsafe std.GenericElement* ReadPairFirst(std.NodeLink* _Tuple)
	{
		std.GenericElement* result = *(std.GenericElement**)_Tuple;
		return result;
	}

	/// <summary>
	/// A two-step view of the same address as a float via qz. No numeric conversion takes place.
	/// </summary>
	internal static unsafe float* ReinterpretFmAsFloat(std.fm* source)
	{
		float* result = ReinterpretQzAsFloat((std.qz*)source);
		return result;
	}

	internal static unsafe float* ReinterpretQzAsFloat(std.qz* source)
	{
		float* result = (float*)source;
		return result;
	}

	internal static unsafe std.NodeLink* ForwardPairSource(std.NodeLink* _Arg)
	{
		std.NodeLink* result = _Arg;
		return result;
	}

	/// <summary>
	/// The result of mai(zeroArgs) is passed as a tag that AssignZeroThenFloat ignores. The only
	/// effect is copying *value into the first 4 bytes of self.
	/// </summary>
	internal static unsafe std.tp* ConstructZeroThenFloat(std.tp* self, std._Zero_then_variadic_args_t tag, std._Zero_then_variadic_args_t* zeroArgs, float* value)
	{
		AssignZeroThenFloat((std.tr*)self, *mai(zeroArgs), ForwardFloatPointer(value));
		return self;
	}

	internal static unsafe std.tr* AssignZeroThenFloat(std.tr* self, std._Zero_then_variadic_args_t tag, float* value)
	{
		*(float*)self = *ForwardFloatPointer(value);
		return self;
	}

	/// <summary>
	/// ForwardQeBase returns self without using the allocator it receives, so _Val1 has no effect
	/// in this method. lvr then initializes self viewed as a wq.
	/// </summary>
	internal static unsafe std.qd* ConstructOneThenValue(std.qd* self, std._One_then_variadic_args_t tag, std.AllocRef* _Val1)
	{
		ForwardQeBase((std.qe*)self, ForwardRg(_Val1));
		lvr((std.wq*)self);
		return self;
	}

	internal static unsafe float* ForwardFloatPointer(float* _Arg)
	{
		float* result = _Arg;
		return result;
	}

	internal static unsafe std.qe* ForwardQeBase(std.qe* self, std.AllocRef* allocator)
	{
		return self;
	}

	internal static unsafe std.GenericElement* ForwardGePointer(std.GenericElement* _Arg)
	{
		std.GenericElement* result = _Arg;
		return result;
	}

	internal static unsafe std.GenericElement* ForwardGeSource(std.GenericElement* _Arg)
	{
		std.GenericElement* result = _Arg;
		return result;
	}

	/// <summary>
	/// Only _Right reaches mgh, and _Left is not used.
	/// </summary>
	internal static unsafe void ReleaseOfPair(std.OfNode* _Left, std.OfNode* _Right)
	{
		mgh(_Right);
	}

	/// <summary>
	/// Assignment between two GenericElement objects. If self is the address that man(_Right)
	/// returns, self is returned untouched. Otherwise the ysp values of both sides are captured
	/// before mhd(self) changes self, ReleaseOfPair passes the right-hand one to mgh, and mgu then
	/// copies _Right into self.
	/// </summary>
	internal static unsafe std.GenericElement* AssignGeWithAllocatorPropagation(std.GenericElement* self, std.GenericElement* _Right)
	{
		std.GenericElement* result;
		if ((nint)self == (nint)man(_Right))
		{
			result = self;
		}
		else
		{
			std.OfNode* rightNode;
			std.OfNode* leftNode = ysp(self);
			rightNode = ysp(_Right);
			mhd(self);
			ReleaseOfPair(leftNode, rightNode);
			mgu(self, _Right);
			result = self;
		}
		return result;
	}

	/// <summary>
	/// The placement-delete counterpart of PlacementNew. It is empty because the storage belongs to
	/// the caller.
	/// </summary>
	internal static unsafe void delete(void* pointer, void* place, aa.__clr_placement_new_t tag)
	{
	}

	/// <summary>
	/// size and tag are ignored. Returning _Where means any construction through this call writes
	/// into memory the caller already holds.
	/// </summary>
	internal static unsafe void* PlacementNew(ulong size, void* _Where, aa.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	/// <summary>
	/// Reads VaultManager from the VaultExplorerAppBase singleton on every call, so nothing is
	/// cached here.
	/// </summary>
	internal static VaultConnectionManager GetVaultManager()
	{
		VaultConnectionManager manager = Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance.VaultManager;
		return manager;
	}

	/// <summary>
	/// Forwards to OnApplicationSignIn on the same singleton instance that GetVaultManager reads.
	/// </summary>
	internal static void SignInApplication()
	{
		Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance.OnApplicationSignIn();
	}

	/// <summary>
	/// The explicit cast throws InvalidCastException if ExplorerApp.Application is not an
	/// ApplicationClass. Only after the cast can PersistenceObjMgr be reached.
	/// </summary>
	internal static void SavePersistenceObjects()
	{
		((Connectivity.Common.ApplicationClass)Connectivity.Explorer.Framework.ExplorerApp.Application).PersistenceObjMgr.Save();
	}

	/// <summary>
	/// Passes the location type straight to the explorer application and returns its string
	/// unchanged.
	/// </summary>
	internal static string GetPreferenceLocationPath(EPreferenceLocationType ePrefLocationType)
	{
		string location = Connectivity.Explorer.Framework.ExplorerApp.Application.GetPreferenceLocation(ePrefLocationType);
		return location;
	}

	/// <summary>
	/// Writes value into the slot's first pointer-sized field and returns the slot.
	/// </summary>
	internal static unsafe SaveSearchMgr.ak.__l23.dsm* StoreGeIntoSearchSlot(SaveSearchMgr.ak.__l23.dsm* slot, std.GenericElement* value)
	{
		*(std.GenericElement**)slot = value;
		return slot;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool NotEqualIterators(std.dsn* self, std.dsn* _Right)
	{
		int flag;
		if (!IteratorsAreEqual(self, _Right))
		{
			flag = 1;
		}
		else
		{
			flag = 0;
		}
		bool result = flag != 0;
		return result;
	}

	/// <summary>
	/// Moves the raw address forward by one 112-byte PropertyDefinition. For example, 0x1000
	/// becomes 0x1070.
	/// </summary>
	internal static unsafe std.dsn* AdvanceIteratorBy112(std.dsn* self)
	{
		*(long*)self = *(long*)self + 112L;
		std.dsn* result = self;
		return result;
	}

	/// <summary>
	/// Returns the stored position. It matches ReadIteratorTarget and does not go through
	/// IdentityPropertyDefPtr as ReadIteratorDereference does.
	/// </summary>
	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* ReadIteratorPropertyDefinition(std.dsn* self)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* result = *(Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition**)self;
		return result;
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* ReadIteratorTarget(std.dsn* self)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* result = *(Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition**)self;
		return result;
	}

	/// <summary>
	/// Builds an iterator at the start of the container. The first pointer field of record, viewed
	/// as a dsb, becomes the position, and the container address is handed on to be registered
	/// through mar.
	/// </summary>
	internal static unsafe std.dsn* ConstructIteratorFromDro(std.DimensionRecord* record, std.dsn* iterator)
	{
		std.dsb* container = (std.dsb*)record;
		InitIteratorWithContainer(iterator, *(Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition**)container, (std._Container_base0*)ForwardDsbPointer(container));
		std.dsn* result = iterator;
		return result;
	}

	/// <summary>
	/// ViewString wraps _Val, and AppendAtlValueInner appends it through okq. The returned buffer
	/// pointer is discarded.
	/// </summary>
	internal static unsafe void AppendAtlValue(std.StringHolder* holder, ATL.NativeStringBuffer* _Val)
	{
		AppendAtlValueInner(holder, ViewString(_Val));
	}

	internal static unsafe void AppendAtlValueInner(std.StringHolder* holder, ATL.NativeStringBuffer* value)
	{
		ATL.NativeStringBuffer* appended = okq(holder, ForwardFaArg(value));
	}

	/// <summary>
	/// Forwards to AppendSearchConditionInner, which appends through okx and drops the returned
	/// element pointer.
	/// </summary>
	internal static unsafe void AppendSearchCondition(std.HatchRecord* conditions, Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* _Val)
	{
		AppendSearchConditionInner(conditions, _Val);
	}

	internal static unsafe void AppendSearchConditionInner(std.HatchRecord* conditions, Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* value)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* appended = okx(conditions, ForwardSearchCondition(value));
	}

	/// <summary>
	/// Clears the conditions through okf, the same routine ReleaseDspIfNonNull calls on its stored
	/// value.
	/// </summary>
	internal static unsafe void ClearSearchConditions(std.HatchRecord* conditions)
	{
		okf(conditions);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IteratorsAreEqual(std.dsn* self, std.dsn* _Right)
	{
		AssignIteratorNoOp(self, _Right);
		int flag;
		if (*(long*)self == *(long*)_Right)
		{
			flag = 1;
		}
		else
		{
			flag = 0;
		}
		bool result = flag != 0;
		return result;
	}

	/// <summary>
	/// The position is stored before mar associates the iterator with _Pvector.
	/// </summary>
	internal static unsafe std.dsn* InitIteratorWithContainer(std.dsn* self, Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* _Parg, std._Container_base0* _Pvector)
	{
		*(Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition**)self = _Parg;
		mar((std._Iterator_base0*)self, (void*)_Pvector);
		return self;
	}

	/// <summary>
	/// Both this and ViewSearchConditionBuffer reinterpret conditions as a dpq at the same address
	/// and return identical pointers.
	/// </summary>
	internal static unsafe std.dpq* GetSearchConditionBuffer(std.HatchRecord* conditions)
	{
		std.dpq* result = CastDpvToDpq((std.dpv*)conditions);
		return result;
	}

	internal static unsafe std.dpq* ViewSearchConditionBuffer(std.HatchRecord* conditions)
	{
		std.dpq* result = ViewDpvAsDpq((std.dpv*)conditions);
		return result;
	}

	/// <summary>
	/// Like the other allocator forwarders and operators below, this returns self and ignores the
	/// second argument.
	/// </summary>
	internal static unsafe std.dpq* ForwardBufferAllocator(std.dpq* self, std.dpq* _Al)
	{
		std.dpq* result = self;
		return result;
	}

	internal static unsafe std.Allocator* ForwardIntBufferAllocator(std.Allocator* self, std.Allocator* _Al)
	{
		std.Allocator* result = self;
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.dpq* ForwardBufferOperator(std.dpq* self, std.dpq* other)
	{
		return self;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.Allocator* ForwardIntBufferOperator(std.Allocator* self, std.Allocator* other)
	{
		return self;
	}

	/// <summary>
	/// Empty, so IteratorsAreEqual gets no side effect from calling it.
	/// </summary>
	internal static unsafe void AssignIteratorNoOp(std.dsn* self, std.dsn* _Right)
	{
	}

	internal static unsafe std.dpq* CastDpvToDpq(std.dpv* source)
	{
		std.dpq* result = (std.dpq*)source;
		return result;
	}

	internal static unsafe std.dpq* ViewDpvAsDpq(std.dpv* source)
	{
		std.dpq* result = (std.dpq*)source;
		return result;
	}

	/// <summary>
	/// Frees _Count × 56 bytes through mhk. The count must match the one passed to
	/// AllocateSearchConditions, for example 4 conditions for 224 bytes.
	/// </summary>
	internal static unsafe void FreeSearchConditionBlock(std.dpq* allocator, Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* _Ptr, ulong _Count)
	{
		mhk((void*)_Ptr, _Count * 56ul);
	}

	/// <summary>
	/// Goes through ReadIteratorDereference, as GetIteratorTarget does, so both return the same
	/// pointer.
	/// </summary>
	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* GetIteratorPropertyDefinition(std.dsn* _It)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* result = ReadIteratorDereference(_It);
		return result;
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* GetIteratorTarget(std.dsn* _It)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* result = ReadIteratorDereference(_It);
		return result;
	}

	internal static unsafe std.dsb* ForwardDsbPointer(std.dsb* _Val)
	{
		std.dsb* result = _Val;
		return result;
	}

	internal static unsafe std.HatchRecord* ForwardDpmPointer(std.HatchRecord* _Val)
	{
		std.HatchRecord* result = _Val;
		return result;
	}

	/// <summary>
	/// The buffer allocators carry no state here, so swapping them does nothing.
	/// </summary>
	internal static unsafe void SwapBufferNoOp(std.dpq* _Left, std.dpq* _Right)
	{
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* ReadSearchConditionSlot(Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition** _It)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* result = *_It;
		return result;
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* ForwardSearchCondition(Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* _Arg)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* result = _Arg;
		return result;
	}

	/// <summary>
	/// _Val1 passes through ForwardDpqPointer and is dropped. Only olk, applied to self viewed as a
	/// dqe, initializes anything.
	/// </summary>
	internal static unsafe std.dpv* ConstructBufferWithOneValue(std.dpv* self, std._One_then_variadic_args_t tag, std.dpq* _Val1)
	{
		ForwardDpqPointer(_Val1);
		olk((std.dqe*)self);
		return self;
	}

	/// <summary>
	/// Same as ConstructBufferWithOneValue with no allocator argument. ForwardBufferPointer has no
	/// effect, and olk does the initialization.
	/// </summary>
	internal static unsafe std.dpv* ConstructBufferWithZero(std.dpv* self, std._Zero_then_variadic_args_t tag)
	{
		ForwardBufferPointer((std.dpq*)self);
		olk((std.dqe*)self);
		return self;
	}

	internal static unsafe std.LongVector* ForwardDppPointer(std.LongVector* _Val)
	{
		std.LongVector* result = _Val;
		return result;
	}

	internal static unsafe void NoOpIntBufferSwap(std.Allocator* _Left, std.Allocator* _Right)
	{
	}

	internal static unsafe long* ReadLongSlot(long** _It)
	{
		long* result = *_It;
		return result;
	}

	/// <summary>
	/// Follows the pattern of ConstructBufferWithOneValue, with nza initializing self viewed as a
	/// dqg. _Val1 is not stored.
	/// </summary>
	internal static unsafe std.AllocatorPair* ConstructIntBufferWithOneValue(std.AllocatorPair* self, std._One_then_variadic_args_t tag, std.Allocator* _Val1)
	{
		ForwardDptPointer(_Val1);
		nza((std.dqg*)self);
		return self;
	}

	/// <summary>
	/// Calls nyl on the stored 64-bit value only when it is non-zero, so an empty owner is left
	/// alone. The owner pointer itself must be valid.
	/// </summary>
	internal static unsafe void ReleaseOwnedNode(std.dso* owner)
	{
		if (*(long*)owner != 0L)
		{
			nyl(*(long*)owner);
		}
	}

	/// <summary>
	/// The same null guard as ReleaseOwnedNode, with okf as the release routine.
	/// </summary>
	internal static unsafe void ReleaseDspIfNonNull(std.dsp* owner)
	{
		if (*(long*)owner != 0L)
		{
			okf(*(long*)owner);
		}
	}

	/// <summary>
	/// Reads the stored position and passes it through IdentityPropertyDefPtr.
	/// </summary>
	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* ReadIteratorDereference(std.dsn* self)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* result = IdentityPropertyDefPtr(*(Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition**)self);
		return result;
	}

	/// <summary>
	/// If the requested capacity exceeds olp(conditions), oln is called. olo is then called with
	/// _Newcapacity.
	/// </summary>
	internal static unsafe void ReserveSearchConditions(std.HatchRecord* conditions, ulong _Newcapacity)
	{
		if (_Newcapacity > olp(conditions))
		{
			oln();
		}
		olo(conditions, _Newcapacity);
	}

	internal static unsafe std.dpq* ForwardBufferPointer(std.dpq* self)
	{
		return self;
	}

	/// <summary>
	/// The same reserve pattern for a LongVector, using nzq for the limit, nzn when it is exceeded,
	/// and olq to apply the capacity.
	/// </summary>
	internal static unsafe void ReserveIntBuffer(std.LongVector* vector, ulong _Newcapacity)
	{
		if (_Newcapacity > nzq(vector))
		{
			nzn();
		}
		olq(vector, _Newcapacity);
	}

	/// <summary>
	/// Returns a fixed constant whatever allocator is passed. ComputeSearchConditionBytes compares
	/// against the same value.
	/// </summary>
	internal static unsafe ulong GetSearchConditionMaxSize(std.dpq* allocator)
	{
		ulong result = 329406144173384850ul;
		return result;
	}

	/// <summary>
	/// Allocates raw storage for _Count conditions through mfd, for example 10 conditions giving
	/// 560 bytes. The elements are not constructed. Free the block with FreeSearchConditionBlock
	/// using the same count.
	/// </summary>
	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* AllocateSearchConditions(std.dpq* allocator, ulong _Count)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* result = (Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition*)mfd(ComputeSearchConditionBytes(_Count));
		return result;
	}

	internal static unsafe void NoOpIteratorRange(std.dsn* _First, std.dsn* _Last)
	{
	}

	/// <summary>
	/// Copies the pointer held in *_UIt into the iterator's position field.
	/// </summary>
	internal static unsafe void AdvanceIteratorToPropertySlot(std.dsn* _It, Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition** _UIt)
	{
		StoreIteratorPropertyDefinition(_It, *ForwardPropertySlot(_UIt));
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* ForwardSearchConditionPtr(Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* _Ptr)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* result = _Ptr;
		return result;
	}

	/// <summary>
	/// Passes flags 0, so FreeSearchConditions runs ReleaseSearchCondition but does not free the 56
	/// bytes at _Ptr. allocator is unused.
	/// </summary>
	internal static unsafe void DestroySearchConditionAt(std.dpq* allocator, Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* _Ptr)
	{
		FreeSearchConditions(_Ptr, 0u);
	}

	internal static unsafe void NoOpSearchConditionRange(Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition** _First, Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition** _Last)
	{
	}

	internal static unsafe std.dpq* ForwardDpqPointer(std.dpq* _Arg)
	{
		std.dpq* result = _Arg;
		return result;
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition** ForwardSearchConditionSlot(Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition** _Arg)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition** result = _Arg;
		return result;
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* ReadSearchConditionPointer(Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition** _It)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* result = *_It;
		return result;
	}

	internal static unsafe void NoOpLongRange(long** _First, long** _Last)
	{
	}

	internal static unsafe std.Allocator* ForwardDptPointer(std.Allocator* _Arg)
	{
		std.Allocator* result = _Arg;
		return result;
	}

	internal static unsafe long** ForwardLongSlot(long** _Arg)
	{
		long** result = _Arg;
		return result;
	}

	/// <summary>
	/// Computes the byte size of a SearchCondition array at 56 bytes per element, with mfo called
	/// when the count exceeds the limit. For example, 5 conditions give 280 bytes.
	/// </summary>
	internal static ulong ComputeSearchConditionBytes(ulong _Count)
	{
		ulong byteCount;
		if (_Count > 329406144173384850ul)
		{
			mfo();
		}
		byteCount = _Count * 56ul;
		return byteCount;
	}

	/// <summary>
	/// ReleaseSearchCondition always runs first. The 56-byte object is deleted only when bit 0 of
	/// flags is set, and the original address is returned in both cases.
	/// </summary>
	internal static unsafe void* FreeSearchConditions(Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* condition, uint flags)
	{
		ReleaseSearchCondition(condition);
		if ((flags & 1u) != 0u)
		{
			delete((void*)condition, 56ul);
		}
		void* result = (void*)condition;
		return result;
	}

	internal static unsafe void StoreIteratorPropertyDefinition(std.dsn* self, Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* _It)
	{
		*(Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition**)self = ForwardPropertyDefinition(_It);
	}

	internal static unsafe void NoOpSearchConditionInsert(std.HatchRecord* conditions, Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* first, Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* last)
	{
	}

	/// <summary>
	/// Grows capacity by half again, clamped to olp(conditions). Testing oldCapacity against
	/// maxSize − oldCapacity/2 avoids computing a sum that could pass maxSize. For example, old 10
	/// with new size 12 gives 15, old 10 with new size 20 gives 20, and old 0 gives _Newsize.
	/// </summary>
	internal static unsafe ulong ComputeGrowthCapacity(std.HatchRecord* conditions, ulong _Newsize)
	{
		ulong capacity;
		ulong oldCapacity = omx(conditions);
		ulong geometric;
		ulong maxSize = olp(conditions);
		if (oldCapacity > maxSize - oldCapacity / 2ul)
		{
			capacity = maxSize;
		}
		else
		{
			geometric = oldCapacity + oldCapacity / 2ul;
			if (geometric < _Newsize)
			{
				capacity = _Newsize;
			}
			else
			{
				capacity = geometric;
			}
		}
		return capacity;
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition** ForwardPropertySlot(Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition** _Arg)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition** result = _Arg;
		return result;
	}

	/// <summary>
	/// Constructs a 56-byte SearchCondition in place at _Ptr through pux, copying from value.
	/// allocator is not used.
	/// </summary>
	internal static unsafe void EmplaceSearchCondition(std.dpq* allocator, Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* _Ptr, Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* value)
	{
		pux((Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition*)PlacementNew(56ul, SearchConditionToVoid(_Ptr), default(aa.__clr_placement_new_t)), ForwardSearchCondition(value));
	}

	/// <summary>
	/// Delegates the copy to oas and returns the pointer that oas returns.
	/// </summary>
	internal static unsafe long* CopyLongRange(long* _First, long* _Last, long* _Dest)
	{
		long* result = oas(_First, _Last, _Dest);
		return result;
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* ForwardPropertyDefinition(Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* _Ptr)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* result = _Ptr;
		return result;
	}

	/// <summary>
	/// Moves the stored address by _Off elements of 56 bytes. For example, an offset of 2 adds 112,
	/// and a negative offset moves backward.
	/// </summary>
	internal static unsafe void AdvanceSearchConditionSlot(Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition** _Where, long _Off)
	{
		*(long*)_Where = *(long*)_Where + _Off * 56L;
	}

	internal static unsafe void* SearchConditionToVoid(Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* _It)
	{
		void* result = (void*)_It;
		return result;
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* ForwardSearchConditionSource(Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* _Arg)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* result = _Arg;
		return result;
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* ForwardSearchConditionTarget(Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* _Arg)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* result = _Arg;
		return result;
	}

	/// <summary>
	/// Has the same effect as EmplaceSearchCondition. Only the forwarding helper differs, and both
	/// end in pux.
	/// </summary>
	internal static unsafe void MoveEmplaceSearchCondition(std.dpq* allocator, Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* _Ptr, Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* value)
	{
		pux((Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition*)PlacementNew(56ul, SearchConditionToVoid(_Ptr), default(aa.__clr_placement_new_t)), ForwardSearchConditionTarget(value));
	}

	/// <summary>
	/// Moves by _Off longs of 8 bytes, so an offset of 3 adds 24.
	/// </summary>
	internal static unsafe void AdvanceLongSlot(long** _Where, long _Off)
	{
		*(long*)_Where = *(long*)_Where + _Off * 8L;
	}

	/// <summary>
	/// Copies one 64-bit value into the slot at _Ptr. PlacementNew returns that same address.
	/// </summary>
	internal static unsafe void EmplaceLongValue(std.Allocator* allocator, long* _Ptr, long* value)
	{
		*(long*)PlacementNew(8ul, ToVoidFromLong(_Ptr), default(aa.__clr_placement_new_t)) = *ForwardLongArg(value);
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* ForwardSearchConditionSink(Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* _Arg)
	{
		Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* result = _Arg;
		return result;
	}

	/// <summary>
	/// Uses yux, where the two emplace variants above use pux, to initialize the 56-byte slot from
	/// value.
	/// </summary>
	internal static unsafe void MoveConstructSearchCondition(std.dpq* allocator, Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* _Ptr, Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition* value)
	{
		yux((Connectivity.Web.Services.Unmanaged.Proxy.SearchCondition*)PlacementNew(56ul, SearchConditionToVoid(_Ptr), default(aa.__clr_placement_new_t)), ForwardSearchConditionSink(value));
	}

	internal static unsafe std.GenericElement* ForwardGeValue(std.GenericElement* _Val)
	{
		std.GenericElement* result = _Val;
		return result;
	}

	internal static unsafe void NoOpOfAssign(std.OfNode* _Left, std.OfNode* _Right)
	{
	}

	/// <summary>
	/// Releases the resources by viewing them as an hu tree and calling ClearTree.
	/// </summary>
	internal static unsafe void ReleaseFsResources(std.fs* resources)
	{
		ClearTree((std.hu*)resources);
	}

	/// <summary>
	/// Resets self through ooi, viewed as a ProcessHolder, and returns self.
	/// </summary>
	internal static unsafe std.TimeStamp* ResetDtaState(std.TimeStamp* self)
	{
		ooi((std.ProcessHolder*)self);
		return self;
	}

	/// <summary>
	/// Creates a new ApprenticeServiceProxy and stores it as the holder's managed handle target.
	/// The later calls on the holder reach this object through GetManagedHandleTarget, and
	/// ReleaseApprenticeProxy releases it through oro.
	/// </summary>
	internal static unsafe ApprenticeServiceProxyHolder* InitializeApprenticeProxy(ApprenticeServiceProxyHolder* holder)
	{
		SetManagedHandleTarget((msclr.ManagedHandleHolder*)holder, new ApprenticeServiceProxy());
		return holder;
	}

	internal static unsafe void ReleaseApprenticeProxy(ApprenticeServiceProxyHolder* holder)
	{
		oro((msclr.ManagedHandleHolder*)holder);
	}

	internal static unsafe void ResolveProjectReferences(ApprenticeServiceProxyHolder* holder, std.GenericElement* projectFilePath, std.dwn* referenceInfo)
	{
		// Forwards both arguments to Resolve on the proxy held by holder, which must have been set
		// up by InitializeApprenticeProxy.
		GetManagedHandleTarget((msclr.ManagedHandleHolder*)holder).Resolve(projectFilePath, referenceInfo);
	}

	internal static unsafe void SetProjectFileOnProxy(ApprenticeServiceProxyHolder* holder, std.GenericElement* projectFilePath)
	{
		GetManagedHandleTarget((msclr.ManagedHandleHolder*)holder).SetProjectFile(projectFilePath);
	}

	internal static unsafe void SetTargetFilesOnProxy(ApprenticeServiceProxyHolder* holder, std.ListNode* targetFileNames, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool probeForNestedIpn, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool useTargetFilesPathAsCriteria)
	{
		// Forwards the list and both flags unchanged to the proxy's SetTargetFiles.
		GetManagedHandleTarget((msclr.ManagedHandleHolder*)holder).SetTargetFiles(targetFileNames, probeForNestedIpn, useTargetFilesPathAsCriteria);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsRelatedToTargetFilesProxy(ApprenticeServiceProxyHolder* holder, std.GenericElement* candidate)
	{
		// Returns the proxy's IsRelatedToTargetFiles answer unchanged.
		bool related = GetManagedHandleTarget((msclr.ManagedHandleHolder*)holder).IsRelatedToTargetFiles(candidate);
		return related;
	}

	internal static void InitializeResolver()
	{
		// Sets jsr on the first call. Later calls leave it true, and nothing else happens.
		if (!jsr)
		{
			jsr = true;
		}
	}

	/// <summary>
	/// Clears the state by viewing it as a MapBase and calling ClearMap.
	/// </summary>
	internal static unsafe void ReleaseDtcState(std.dtc* state)
	{
		ClearMap((std.MapBase*)state);
	}

	/// <summary>
	/// Resets through ResetDsrState, which in turn clears the map iterator head.
	/// </summary>
	internal static unsafe std.MapNode* ResetDtdState(std.MapNode* self)
	{
		ResetDsrState((std.MapIterator*)self);
		return self;
	}

	internal static unsafe std.MapIterator* ResetDsrState(std.MapIterator* self)
	{
		ClearMapIteratorHead((std.MapIteratorHead*)self);
		return self;
	}

	internal static unsafe RefId2ResolvedFullPath2* ResetRefIdResolution(RefId2ResolvedFullPath2* self)
	{
		// Resets self through ndm, viewed as a ResolvedPathBlock, and returns self.
		ndm((std.ResolvedPathBlock*)self);
		return self;
	}

	internal static unsafe void ReleaseRefIdResolution(RefId2ResolvedFullPath2* self)
	{
		// Releases self through ResetAni, viewed as a ResolvedPathBlock.
		ResetAni((std.ResolvedPathBlock*)self);
	}

	internal static unsafe RefId2ResolvedFullPath2* AssignRefIdResolution(RefId2ResolvedFullPath2* self, RefId2ResolvedFullPath2* other)
	{
		// Copies the resolved-path data from other through AssignAni and returns self so the
		// assignment can be chained.
		AssignAni((std.ResolvedPathBlock*)self, (std.ResolvedPathBlock*)other);
		RefId2ResolvedFullPath2* result = self;
		return result;
	}

	internal static unsafe std.SetIterator* ResetDssState(std.SetIterator* self)
	{
		// Sets the set head to null through ResetSetHeadToNull and returns self.
		ResetSetHeadToNull((std.SetHead*)self);
		return self;
	}

	/// <summary>
	/// An empty handler, so a filename passed here has no effect.
	/// </summary>
	internal static unsafe void NoOpResolveFilename(ResolveOperations* operations, std.GenericElement* filename)
	{
	}

	internal static unsafe void ReleaseDtfState(std.PairBase* state)
	{
		// Releases the state by erasing the list range viewed through a ListHandle.
		EraseListRange((std.ListHandle*)state);
	}

	internal static unsafe ApprenticeProcess* InitializeApprenticeProcess(ApprenticeProcess* process)
	{
		*(long*)process = 0L;
		return process;
	}

	internal static unsafe void SetProjectFileOnProcess(ApprenticeProcess* process, std.GenericElement* projectFilePath)
	{
		// opv(process) supplies the holder, and the call goes to the proxy's SetProjectFile. The
		// same routing is used by the three process wrappers below.
		SetProjectFileOnProxy(opv(process), projectFilePath);
	}

	internal static unsafe void SetTargetFilesOnProcess(ApprenticeProcess* process, std.ListNode* targetFileNames, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool probeForNestedIpn, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool useTargetFilesPathAsCriteria)
	{
		SetTargetFilesOnProxy(opv(process), targetFileNames, probeForNestedIpn, useTargetFilesPathAsCriteria);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsRelatedToTargetFilesOnProcess(ApprenticeProcess* process, std.GenericElement* candidate)
	{
		bool related = IsRelatedToTargetFilesProxy(opv(process), candidate);
		return related;
	}

	internal static unsafe void ResolveOnProcess(ApprenticeProcess* process, std.GenericElement* projectFilePath, std.dwn* referenceInfo)
	{
		ResolveProjectReferences(opv(process), projectFilePath, referenceInfo);
	}

	internal static unsafe void ReleaseApprenticeProcessHolder(ApprenticeProcess* process)
	{
		// Reads the holder pointer from the first field of process. A null pointer skips
		// destruction, and the result of DestroyApprenticeHolder is not used.
		ApprenticeServiceProxyHolder* holder = *(ApprenticeServiceProxyHolder**)process;
		void* released;
		if (holder != null)
		{
			released = DestroyApprenticeHolder(holder, 1u);
		}
		else
		{
			released = null;
		}
	}

	internal static unsafe void* DestroyApprenticeHolder(ApprenticeServiceProxyHolder* holder, uint flags)
	{
		// The proxy is released before the 8-byte holder is deleted, which happens only when bit 0
		// of flags is set. The holder's address is returned either way.
		ReleaseApprenticeProxy(holder);
		if ((flags & 1u) != 0u)
		{
			delete((void*)holder, 8ul);
		}
		void* result = (void*)holder;
		return result;
	}

	internal static unsafe VaultFileSystem.CServerFolder* ReadServerFolder(std.FolderIterator* iterator)
	{
		// Reads the CServerFolder pointer stored at offset 0 of the iterator.
		VaultFileSystem.CServerFolder* result = *(VaultFileSystem.CServerFolder**)iterator;
		return result;
	}

	internal static unsafe std.FolderIterator* ConstructServerFolderIterator(std.FontRecord* source, std.FolderIterator* iterator)
	{
		// Follows the pattern of ConstructIteratorFromDro: the container's first pointer becomes
		// the position, and the container is registered with the iterator.
		std.ForwardValueA* container = (std.ForwardValueA*)source;
		InitializeFolderIterator(iterator, *(VaultFileSystem.CServerFolder**)container, (std._Container_base0*)ForwardValueAPointer(container));
		std.FolderIterator* result = iterator;
		return result;
	}

	internal static unsafe std.IteratorHolder* AdvanceDtiBy24(std.IteratorHolder* self)
	{
		*(long*)self = *(long*)self + 24L;
		std.IteratorHolder* result = self;
		return result;
	}

	internal static unsafe std.FontRecord* ReadDthPointer(std.IteratorHolder* self)
	{
		// Reads the FontRecord pointer stored at offset 0 of self.
		std.FontRecord* result = *(std.FontRecord**)self;
		return result;
	}

	internal static unsafe std.IteratorBlock* ConstructDtkIterator(std.RegionRecord* source, std.IteratorBlock* iterator)
	{
		// Builds a block iterator at the start of source, using the FontRecord pointer stored in
		// the container's first field as the position.
		std.ForwardValueB* container = (std.ForwardValueB*)source;
		InitializeBlockIterator(iterator, *(std.FontRecord**)container, (std._Container_base0*)ForwardValueBPointer(container));
		std.IteratorBlock* result = iterator;
		return result;
	}

	internal static unsafe void ReleaseDtjState(std.RegionRecord* state)
	{
		// Releases the region state through otg.
		otg(state);
	}

	internal static unsafe std.ListHolder* ResetDtlState(std.ListHolder* self)
	{
		// Resets self through ResetListIterator, viewed as a ListIterator2, and returns self.
		ResetListIterator((std.ListIterator2*)self);
		std.ListHolder* result = self;
		return result;
	}

	internal static unsafe std.NodeHandle* GetDtmFromDtl(std.ListHolder* self)
	{
		// Returns a copy, made by CopyNodeHandle, of the end handle that GetDtnFromDtl reads.
		std.NodeHandle* result = CopyNodeHandle(GetDtnFromDtl(self));
		return result;
	}

	internal static unsafe std.NodeHandle* GetDtnFromDtl(std.ListHolder* self)
	{
		// Reads the end handle by viewing self as a ListIterator2 and calling GetListIteratorEnd.
		std.NodeHandle* result = GetListIteratorEnd((std.ListIterator2*)self);
		return result;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool NotEqualDtn(std.ListIterator2* self, std.ListIterator2* _Right)
	{
		int flag;
		// Returns true exactly when EqualDtn returns false.
		if (!EqualDtn(self, _Right))
		{
			flag = 1;
		}
		else
		{
			flag = 0;
		}
		bool result = flag != 0;
		return result;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool EqualDtn(std.ListIterator2* self, std.ListIterator2* _Right)
	{
		int flag;
		// Only the first 64-bit field of each iterator is compared.
		if (*(long*)self == *(long*)_Right)
		{
			flag = 1;
		}
		else
		{
			flag = 0;
		}
		bool result = flag != 0;
		return result;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool NotEqualDto(std.VectorIterator* self, std.VectorIterator* _Right)
	{
		int flag;
		// Returns true when IsEqualVectorIterator reports the two iterators as different.
		if (!IsEqualVectorIterator(self, _Right))
		{
			flag = 1;
		}
		else
		{
			flag = 0;
		}
		bool result = flag != 0;
		return result;
	}

	internal static unsafe std.VectorIterator* AdvanceDtoBy1080(std.VectorIterator* self)
	{
		*(long*)self = *(long*)self + 1080L;
		std.VectorIterator* result = self;
		return result;
	}

	internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.FileAssociation* ReadDtoFileAssociation(std.VectorIterator* self)
	{
		// Reads the FileAssociation pointer held as the iterator's current position.
		Connectivity.Web.Services.Unmanaged.Proxy.FileAssociation* result = *(Connectivity.Web.Services.Unmanaged.Proxy.FileAssociation**)self;
		return result;
	}
}
