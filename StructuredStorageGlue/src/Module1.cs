/*
 * Unsafe helpers that treat native objects as raw memory. Most of them read, overwrite or zero the
 * first pointer-sized word of a holder, smart pointer or iterator, then pass it to another
 * routine. Iterators are built by storing a node or element pointer in that word and then handing
 * the owning container to AdoptContainer. The pointer-equality tests compare that word alone, and
 * the Release routines pass a container's start and end links to a Destroy*Range routine. String
 * helpers copy BSTRs and wide strings into fresh buffers, and the filter helpers combine property
 * and identity reads and fold HRESULTs into status codes 0 to 3.
 */
#pragma warning disable CS0162 // Unreachable code detected
#pragma warning disable CS0219 // Variable is assigned but its value is never used
#pragma warning disable CS0649 // Field is never assigned to, and will always have its default value null

internal partial class Module1
{
	/// <summary>
	/// Copies the BSTR whose pointer is the first word of h into a new allocation, or returns null
	/// when h holds none. The size comes from SysStringByteLen and the copy is made with
	/// SysAllocStringByteLen. The copy therefore keeps the exact byte length, including any
	/// embedded null characters, instead of stopping at the first terminator.
	/// </summary>
	internal unsafe static char* CopyBstrToNative(_bstr_t.Data_t* h)
	{
		char* n;
		if (*(long*)h != 0L)
		{
			char* p = SysAllocStringByteLen((sbyte*)*(char**)h, SysStringByteLen(*(char**)h));
			if (p == null)
			{
				// A null result from the allocation is passed to _com_issue_error with a fixed
				// HRESULT, so it is not mistaken for a missing source string.
				_com_issue_error(-2147024882);
			}
			n = p;
		}
		else
		{
			n = null;
		}
		return n;
	}

	/// <summary>
	/// Gives the length in characters as SysStringLen reports it, not in bytes. A holder with no
	/// BSTR gives 0, so an empty string and a missing one look the same here.
	/// </summary>
	internal unsafe static uint GetBstrLength(_bstr_t.Data_t* h)
	{
		uint p;
		if (*(long*)h != 0L)
		{
			p = SysStringLen(*(char**)h);
		}
		else
		{
			p = 0U;
		}
		uint n = p;
		return n;
	}

	internal unsafe static void* AllocateMemory(ulong sz)
	{
		void* h = @new(sz);
		return h;
	}

	/// <summary>
	/// Fills h with its own wide-character copy of str. The first word of h is zeroed first, so an
	/// empty source (length 0) leaves h null rather than pointing at a zero-length buffer. Any
	/// buffer h held before is not freed here. Example: a 5-character source gives p = 6 characters
	/// including the terminator, and t = 12 bytes.
	/// </summary>
	internal unsafe static CMyString* AssignCMyString(CMyString* h, CMyString* str)
	{
		*(long*)h = 0L;
		if (GetCMyStringLength(str) > 0UL)
		{
			ulong n;
			ulong p = GetCMyStringLength(str) + 1UL;
			n = p;
			ulong t;
			// Doubling turns characters into bytes. Above 2^63-1 the product would wrap round to a
			// small number, so the request is set to the largest ulong instead.
			if (n <= 9223372036854775807UL)
			{
				t = n * 2UL;
			}
			else
			{
				t = 18446744073709551615UL;
			}
			char* s = (char*)AllocateArray(t);
			*(char**)h = s;
			// wcscpy_s is given p in characters, which includes the terminator and matches the
			// size of the allocation.
			wcscpy_s(*(char**)h, p, GetCMyStringChars(str));
		}
		return h;
	}

	internal unsafe static char* GetCMyStringChars(CMyString* h)
	{
		char* n = *(char**)h;
		return n;
	}

	/// <summary>
	/// Counts characters up to the terminator with wcslen. A null buffer counts as 0, which is what
	/// lets AssignCMyString skip allocating for empty strings.
	/// </summary>
	internal unsafe static ulong GetCMyStringLength(CMyString* h)
	{
		ulong n;
		if (*(long*)h != 0L)
		{
			n = wcslen(*(char**)h);
		}
		else
		{
			n = 0UL;
		}
		return n;
	}

	/// <summary>
	/// Stores the standard summary-information FMTID in the shared summaryInfoFormatId field. The
	/// two setters below do the same for the document-summary and user-defined property sets.
	/// </summary>
	internal static void SetSummaryInfoFormatId()
	{
		summaryInfoFormatId = FMTID_SummaryInformation;
	}

	internal static void SetDocSummaryFormatId()
	{
		docSummaryFormatId = FMTID_DocSummaryInformation;
	}

	internal static void SetUserDefinedFormatId()
	{
		userDefinedFormatId = FMTID_UserDefinedProperties;
	}

	/// <summary>
	/// Rounds nStringLen up to a multiple of 8, with a floor of 50. Examples: 13 gives 16, which is
	/// raised to 50; 64 stays 64; 100 has remainder 4, so it becomes (1 + 12) * 8 = 104. Zero or
	/// negative input gives 0 or less before the floor, so it returns 50.
	/// </summary>
	internal static int getColumnCeilingLength(int nStringLen)
	{
		int h = nStringLen % 8;
		int p;
		// p is 1 only when there is a remainder, so the integer division below rounds up instead
		// of down.
		if (h != 0)
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		h = (p + nStringLen / 8) * 8;
		// Results below 50 are raised to 50, so every short string gets the same minimum width.
		int rholder = 50;
		if (h < 50)
		{
			h = rholder;
		}
		int n = h;
		return n;
	}

	internal unsafe static void ReleaseNodeList(std.NodeListHolder* h)
	{
		ReleaseNodeIndex((std.NodeIndexHandle*)h);
	}

	internal unsafe static void ReleasePairList(std.PairListHolder* h)
	{
		ReleasePairListHandle((std.PairListHandle*)h);
	}

	internal unsafe static void ReleaseValueSet(std.ValueSetHolder* h)
	{
		ReleaseValueSetHandle((std.ValueSetHandle*)h);
	}

	internal unsafe static void ReleaseStorageHolder(ATL.StorageHolder* h)
	{
		ReleaseStorageHandle((ATL.StorageHandle*)h);
	}

	internal unsafe static void ReleaseFilterHolder(ATL.FilterHolder* h)
	{
		ReleaseFilterHandle((ATL.FilterHandle*)h);
	}

	internal unsafe static void ReleaseKeyMap(std.KeyMapHolder* h)
	{
		ReleaseKeyMapHead((std.KeyMapHandle*)h);
	}

	/// <summary>
	/// Returns the status from ReadFileProperties alone. ReadFileIdentity then runs in every case,
	/// even after a failed property read, to fill the file index, volume ID and CRC outputs. It is
	/// also handed rPropertyVec, and its own result is not used.
	/// </summary>
	internal unsafe static int ProcessFileStream(CIFilter* h, IStream* iFileStream, std.FilterPropVector* rPropertyVec, ulong* rOSFileIndex, uint* rOSVolumeID, uint* rCycRedundCheck)
	{
		int n = 0;
		n = ReadFileProperties(h, iFileStream, rPropertyVec);
		ReadFileIdentity(h, iFileStream, rOSFileIndex, rOSVolumeID, rCycRedundCheck, rPropertyVec);
		int p = n;
		return p;
	}

	/// <summary>
	/// Same order as ProcessFileStream, but the source is an IStorage. The ReadFileProperties and
	/// ReadFileIdentity overloads are chosen by that interface type.
	/// </summary>
	internal unsafe static int ProcessFileStorage(CIFilter* h, IStorage* iFileStorage, std.FilterPropVector* rPropertyVec, ulong* rOSFileIndex, uint* rOSVolumeID, uint* rCycRedundCheck)
	{
		int n = 0;
		n = ReadFileProperties(h, iFileStorage, rPropertyVec);
		ReadFileIdentity(h, iFileStorage, rOSFileIndex, rOSVolumeID, rCycRedundCheck, rPropertyVec);
		int p = n;
		return p;
	}

	internal unsafe static void ReleasePropertySetHolder(ATL.PropertySetHolder* h)
	{
		ReleasePropertySetHandle((ATL.PropertySetHandle*)h);
	}

	internal unsafe static void ReleasePropertySetEnumHolder(ATL.PropertySetEnumHolder* h)
	{
		ReleasePropertySetEnumHandle((ATL.PropertySetEnumHandle*)h);
	}

	internal unsafe static void ReleasePropertyStorageHolder(ATL.PropertyStorageHolder* h)
	{
		ReleasePropertyStorageHandle((ATL.PropertyStorageHandle*)h);
	}

	internal unsafe static void ReleaseStatPropsEnumHolder(ATL.StatPropsEnumHolder* h)
	{
		ReleaseStatPropsEnumHandle((ATL.StatPropsEnumHandle*)h);
	}

	/// <summary>
	/// Collapses an HRESULT into a small status code. Three specific failure codes give 3. S_OK (0)
	/// and one further code give 0. Every other value, success or failure, gives 2. For example, an
	/// input of 0 returns 0.
	/// </summary>
	internal unsafe static int MapHResultToStatus(CIFilter* h, int hResult)
	{
		int n = hResult;
		int p;
		if (n == -2147287038 || n == -2147215613 || n == -2147024891)
		{
			p = 3;
		}
		else if (n == -2147215616 || n == 0)
		{
			p = 0;
		}
		else
		{
			p = 2;
		}
		return p;
	}

	/// <summary>
	/// The checks run in order. The first code gives 3 even when filter is null; only after that
	/// does a null filter, or the second code, give 1. Everything else goes to MapHResultToStatus.
	/// Example: hResult 0 with a non-null filter returns 0, while hResult 0 with a null filter
	/// returns 1.
	/// </summary>
	internal unsafe static int MapFilterHResult(CIFilter* h, int hResult, IFilter* filter)
	{
		int n;
		if (hResult == -2147215605)
		{
			n = 3;
		}
		else if (filter == null || hResult == -2147467259)
		{
			n = 1;
		}
		else
		{
			n = MapHResultToStatus(h, hResult);
		}
		return n;
	}

	/// <summary>
	/// Same mapping as MapFilterHResult, but for a BaseCustomFilter pointer. Both must change
	/// together if the codes change.
	/// </summary>
	internal unsafe static int MapCustomFilterHResult(CIFilter* h, int hResult, BaseCustomFilter* filter)
	{
		int n;
		if (hResult == -2147215605)
		{
			n = 3;
		}
		else if (filter == null || hResult == -2147467259)
		{
			n = 1;
		}
		else
		{
			n = MapHResultToStatus(h, hResult);
		}
		return n;
	}

	/// <summary>
	/// Frees p with CoTaskMemFree, so any string passed here must come from the COM task allocator.
	/// A null p is accepted by CoTaskMemFree.
	/// </summary>
	internal unsafe static void FreeAcString(ac.__l9.AcCharAllocator* h, char* p)
	{
		CoTaskMemFree((void*)p);
	}

	internal unsafe static void ReleaseStatStgEnumHolder(ATL.StatStgEnumHolder* h)
	{
		ReleaseStatStgHandle((ATL.StatStgEnumHandle*)h);
	}

	internal unsafe static void ReleaseStreamHolder(ATL.StreamHolder* h)
	{
		ReleaseStreamHandle((ATL.StreamHandle*)h);
	}

	/// <summary>
	/// Same release as FreeAcString, for the other allocator type.
	/// </summary>
	internal unsafe static void FreeAaString(aa.__l2.AaCharAllocator* h, char* p)
	{
		CoTaskMemFree((void*)p);
	}

	internal unsafe static void ReleaseSmartList(std.SmartListHolder* h)
	{
		ReleaseTreeIndex((std.TreeIndexHolder*)h);
	}

	/// <summary>
	/// Stores the caller's PROPVARIANT pointer in the first word of h without copying the variant.
	/// propVar must therefore outlive every use of h. Both getters below return this same pointer.
	/// </summary>
	internal unsafe static PropVariantWrapper* AttachPropVariant(PropVariantWrapper* h, tagPROPVARIANT* propVar)
	{
		*(tagPROPVARIANT**)h = propVar;
		return h;
	}

	internal unsafe static tagPROPVARIANT* GetPropVariant(PropVariantWrapper* h)
	{
		tagPROPVARIANT* n = *(tagPROPVARIANT**)h;
		return n;
	}

	internal unsafe static tagPROPVARIANT* GetPropVariantValue(PropVariantWrapper* h)
	{
		tagPROPVARIANT* n = *(tagPROPVARIANT**)h;
		return n;
	}

	/// <summary>
	/// The buffer address is the first word of h, and the result is that address plus _Pos bytes.
	/// No range check is made, so _Pos must stay within the buffer.
	/// </summary>
	internal unsafe static byte* GetIteratorPointer(std.IteratorBaseHolder* h, ulong _Pos)
	{
		byte* n;
		std.IteratorBaseRef* p = (std.IteratorBaseRef*)h;
		n = *(byte**)p + (long)_Pos;
		return n;
	}

	internal unsafe static void ResetIterator(std.IteratorBaseHolder* h)
	{
		ResetIteratorBase(h);
	}

	internal unsafe static char* GetStringBuffer(std.StringBufferHolder* h)
	{
		char* n = *(char**)h;
		return n;
	}

	/// <summary>
	/// Returns the buffer through the string allocator view only when a buffer pointer is held. A
	/// null pointer is skipped. The holder's word is not cleared afterwards.
	/// </summary>
	internal unsafe static void FreeStringBuffer(std.StringBufferHolder* h)
	{
		if (*(long*)h != 0L)
		{
			FreeWideBuffer(CastToStringBufferRef((std.StringBufferRef*)h), *(char**)h);
		}
	}

	internal unsafe static byte* GetByteBuffer(std.ByteBufferHolder* h)
	{
		byte* n = *(byte**)h;
		return n;
	}

	/// <summary>
	/// Calls the two-argument FreeByteBuffer overload with the allocator view of h; this is not
	/// recursion. A null buffer pointer is skipped.
	/// </summary>
	internal unsafe static void FreeByteBuffer(std.ByteBufferHolder* h)
	{
		if (*(long*)h != 0L)
		{
			FreeByteBuffer(CastToByteBufferRef((std.ByteBufferRef*)h), *(byte**)h);
		}
	}

	/// <summary>
	/// Moves the iterator forward one element in place and returns the same holder, the way a
	/// prefix increment does.
	/// </summary>
	internal unsafe static std.StringIteratorHolder* AdvanceStringIterator(std.StringIteratorHolder* h)
	{
		AdvanceStringIteratorBase((std.StringIteratorBase*)h);
		std.StringIteratorHolder* n = h;
		return n;
	}

	internal unsafe static ATL.WideStringHandle* GetIteratorTarget(std.StringIteratorHolder* h)
	{
		ATL.WideStringHandle* n = GetStringIteratorTarget((std.StringIteratorBase*)h);
		return n;
	}

	/// <summary>
	/// Returns the negation of IsEqualStringIterator, which compares only the element pointers.
	/// </summary>
	internal unsafe static bool IsNotEqualStringIterator(std.StringIteratorBase* h, std.StringIteratorBase* _Right)
	{
		int p;
		if (!IsEqualStringIterator(h, _Right))
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	/// <summary>
	/// Passes lp's IStream pointer to AttachStreamHandle on h. Returns h itself, so assignments can
	/// be chained.
	/// </summary>
	internal unsafe static ATL.StreamHolder* AssignStreamHolder(ATL.StreamHolder* h, ATL.StreamHolder* lp)
	{
		AttachStreamHandle((ATL.StreamHandle*)h, *(IStream**)lp);
		return h;
	}

	internal unsafe static ATL.StreamHolder* ClearStreamHolder(ATL.StreamHolder* h)
	{
		ClearStreamHandle((ATL.StreamHandle*)h);
		return h;
	}

	internal unsafe static ATL.StreamRef* GetStreamHandle(ATL.StreamHandle* h)
	{
		ATL.StreamRef* n = *(ATL.StreamRef**)h;
		return n;
	}

	/// <summary>
	/// The holder's first word is the IStream*, so the holder's address can also serve as an
	/// IStream** for calls that write a new pointer into it.
	/// </summary>
	internal unsafe static IStream** GetStreamHandleAddress(ATL.StreamHandle* h)
	{
		IStream** n = (IStream**)h;
		return n;
	}

	internal unsafe static void ReleaseRefCountedHolder(std.RefCountedHolder* h)
	{
		ReleaseRefCountedRef((std.RefCountedRef*)h);
	}

	internal unsafe static ATL.StatStgEnumHolder* ClearStatStgEnumHolder(ATL.StatStgEnumHolder* h)
	{
		ClearStatStgHandle((ATL.StatStgEnumHandle*)h);
		return h;
	}

	internal unsafe static ATL.StatStgRef* GetStatStgHandle(ATL.StatStgEnumHandle* h)
	{
		ATL.StatStgRef* n = *(ATL.StatStgRef**)h;
		return n;
	}

	/// <summary>
	/// Same address reuse as GetStreamHandleAddress, for the IEnumSTATSTG holder.
	/// </summary>
	internal unsafe static IEnumSTATSTG** GetStatStgHandleAddress(ATL.StatStgEnumHandle* h)
	{
		IEnumSTATSTG** n = (IEnumSTATSTG**)h;
		return n;
	}

	/// <summary>
	/// Gets the node's value address through GetNodeBaseHandle, then passes it through
	/// CopyNodeHandle.
	/// </summary>
	internal unsafe static std.NodeHandle* GetNodeIterator(std.NodeIteratorHolder* h)
	{
		std.NodeHandle* n = CopyNodeHandle(GetNodeBaseHandle(h));
		return n;
	}

	internal unsafe static bool IsNotEqualNodeIterator(std.NodeIteratorBase* h, std.NodeIteratorBase* _Right)
	{
		int p;
		if (!IsEqualNodeIterator(h, _Right))
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	internal unsafe static std.PairNodeHandle* GetBwNodeHandle(std.BwNodeHolder* h)
	{
		std.PairNodeHandle* n = CopyBwHandle(GetBwHandle(h));
		return n;
	}

	internal unsafe static bool IsNotEqualPairNode(std.PairNodeBase* h, std.PairNodeBase* _Right)
	{
		int p;
		if (!IsEqualPairNode(h, _Right))
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	/// <summary>
	/// Two pair-node iterators are equal when their first words, the node pointers, match. Nothing
	/// else in the iterator is compared.
	/// </summary>
	internal unsafe static bool IsEqualPairNode(std.PairNodeBase* h, std.PairNodeBase* _Right)
	{
		int p;
		if (*(long*)h == *(long*)_Right)
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	internal unsafe static std.PairNodeHandle* GetPairNodeHandle(std.PairNodeBase* h)
	{
		std.PairNodeHandle* n = CopyPairHandle(GetPairNodeAddress(h));
		return n;
	}

	internal unsafe static void ReleaseTreeHolder(std.TreeHolder* h)
	{
		ReleaseTreeHandle((std.TreeHandle*)h);
	}

	internal unsafe static std.KeyHandle* GetKeyMapNodeHandle(std.KeyMapNodeBase* h)
	{
		std.KeyHandle* n = CopyKeyHandle(GetKeyMapHandle(h));
		return n;
	}

	/// <summary>
	/// Same first-word comparison for key iterators. The Map, List and Node variants further down
	/// work the same way.
	/// </summary>
	internal unsafe static bool IsEqualKeyIterator(std.KeyIteratorBase* h, std.KeyIteratorBase* _Right)
	{
		int p;
		if (*(long*)h == *(long*)_Right)
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	internal unsafe static bool IsNotEqualMapNode(std.MapNodeBase* h, std.MapNodeBase* _Right)
	{
		int p;
		if (!IsEqualMapNode(h, _Right))
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	internal unsafe static bool IsNotEqualListNode(std.ListNodeBase* h, std.ListNodeBase* _Right)
	{
		int p;
		if (!IsEqualListNode(h, _Right))
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	internal unsafe static ATL.StatPropsEnumHolder* ClearStatPropsEnumHolder(ATL.StatPropsEnumHolder* h)
	{
		ClearStatPropsHandle((ATL.StatPropsEnumHandle*)h);
		return h;
	}

	/// <summary>
	/// Despite its name, this attaches nothing. It returns true when IsSameStatPropsEnum reports
	/// that pT differs from the held enumerator. The Attach and HasNo checks below follow this same
	/// pattern for their own interfaces.
	/// </summary>
	internal unsafe static bool AttachStatPropsEnum(ATL.StatPropsEnumHandle* h, IEnumSTATPROPSTG* pT)
	{
		int p;
		if (!IsSameStatPropsEnum(h, pT))
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	internal unsafe static ATL.StatPropsRef* GetStatPropsEnumHandle(ATL.StatPropsEnumHandle* h)
	{
		ATL.StatPropsRef* n = *(ATL.StatPropsRef**)h;
		return n;
	}

	internal unsafe static IEnumSTATPROPSTG** GetStatPropsEnumAddress(ATL.StatPropsEnumHandle* h)
	{
		IEnumSTATPROPSTG** n = (IEnumSTATPROPSTG**)h;
		return n;
	}

	internal unsafe static ATL.PropertyStorageHolder* ClearPropertyStorageHolder(ATL.PropertyStorageHolder* h)
	{
		ClearPropertyStorageHandle((ATL.PropertyStorageHandle*)h);
		return h;
	}

	internal unsafe static bool HasNoPropertyStorage(ATL.PropertyStorageHandle* h, IPropertyStorage* pT)
	{
		int p;
		if (!IsSamePropertyStorage(h, pT))
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	internal unsafe static IPropertyStorage** GetPropertyStorageAddress(ATL.PropertyStorageHandle* h)
	{
		IPropertyStorage** n = (IPropertyStorage**)h;
		return n;
	}

	internal unsafe static IPropertyStorage* GetPropertyStorageHandle(ATL.PropertyStorageHandle* h)
	{
		IPropertyStorage* n = *(IPropertyStorage**)h;
		return n;
	}

	internal unsafe static ATL.PropertySetEnumHolder* ClearPropertySetEnumHolder(ATL.PropertySetEnumHolder* h)
	{
		ClearPropertySetEnumHandle((ATL.PropertySetEnumHandle*)h);
		return h;
	}

	internal unsafe static bool AttachPropertySetEnum(ATL.PropertySetEnumHandle* h, IEnumSTATPROPSETSTG* pT)
	{
		int p;
		if (!IsSamePropertySetEnum(h, pT))
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	internal unsafe static ATL.PropertySetEnumRef* GetPropertySetEnumHandle(ATL.PropertySetEnumHandle* h)
	{
		ATL.PropertySetEnumRef* n = *(ATL.PropertySetEnumRef**)h;
		return n;
	}

	internal unsafe static IEnumSTATPROPSETSTG** GetPropertySetEnumAddress(ATL.PropertySetEnumHandle* h)
	{
		IEnumSTATPROPSETSTG** n = (IEnumSTATPROPSETSTG**)h;
		return n;
	}

	internal unsafe static ATL.PropertySetHolder* ClearPropertySetHolder(ATL.PropertySetHolder* h)
	{
		ClearPropertySetStorage((ATL.PropertySetHandle*)h);
		return h;
	}

	internal unsafe static bool AttachPropertySetHandle(ATL.PropertySetHandle* h, IPropertySetStorage* pT)
	{
		int p;
		if (!IsSamePropertySetStorage(h, pT))
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	internal unsafe static ATL.PropertySetRef* GetPropertySetHandle(ATL.PropertySetHandle* h)
	{
		ATL.PropertySetRef* n = *(ATL.PropertySetRef**)h;
		return n;
	}

	internal unsafe static IPropertySetStorage** GetPropertySetAddress(ATL.PropertySetHandle* h)
	{
		IPropertySetStorage** n = (IPropertySetStorage**)h;
		return n;
	}

	internal unsafe static IPropertySetStorage* GetPropertySetStorage(ATL.PropertySetHandle* h)
	{
		IPropertySetStorage* n = *(IPropertySetStorage**)h;
		return n;
	}

	internal unsafe static ATL.FilterHolder* ClearFilterHolder(ATL.FilterHolder* h)
	{
		ClearFilterHandle((ATL.FilterHandle*)h);
		return h;
	}

	internal unsafe static bool AttachFilterHandle(ATL.FilterHandle* h, IFilter* pT)
	{
		int p;
		if (!IsSameFilter(h, pT))
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	/// <summary>
	/// Reinterprets the held first word as ATL.StatPropsItem*. No conversion or offset is applied.
	/// </summary>
	internal unsafe static ATL.StatPropsItem* GetFilterHandle(ATL.FilterHandle* h)
	{
		ATL.StatPropsItem* n = *(ATL.StatPropsItem**)h;
		return n;
	}

	internal unsafe static IFilter** GetFilterAddress(ATL.FilterHandle* h)
	{
		IFilter** n = (IFilter**)h;
		return n;
	}

	internal unsafe static IFilter* GetFilterInterface(ATL.FilterHandle* h)
	{
		IFilter* n = *(IFilter**)h;
		return n;
	}

	internal unsafe static CIFilterProp* GetFilterPropHandle(std.FilterPropList* h)
	{
		CIFilterProp* n = GetFilterPropValue((std.FilterPropNode*)h);
		return n;
	}

	/// <summary>
	/// Returns true exactly when IsEqualFilterPropItem reports false, so callers get the result of
	/// an inequality test.
	/// </summary>
	internal unsafe static bool IsEqualFilterPropNode(std.FilterPropNode* h, std.FilterPropNode* _Right)
	{
		int p;
		if (!IsEqualFilterPropItem(h, _Right))
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	/// <summary>
	/// Builds in n an iterator at the vector's first element. The vector's first word is its data
	/// pointer, and the vector itself is recorded as the owning container. Returns n.
	/// </summary>
	internal unsafe static std.FilterPropList* InitFilterPropVector(std.FilterPropVector* h, std.FilterPropList* n)
	{
		std.FilterPropContainer* p = (std.FilterPropContainer*)h;
		InitFilterPropContainer(n, *(CIFilterProp**)p, (std._Container_base0*)IdentityAgl(p));
		std.FilterPropList* s = n;
		return s;
	}

	/// <summary>
	/// Passes _Where, _Val and the output iterator n to InsertFilterPropAt, then returns the same
	/// n.
	/// </summary>
	internal unsafe static std.FilterPropList* InsertFilterProp(std.FilterPropVector* h, std.FilterPropList* n, std.FilterPropNode _Where, CIFilterProp* _Val)
	{
		InsertFilterPropAt(h, n, _Where, _Val);
		std.FilterPropList* p = n;
		return p;
	}

	internal unsafe static ATL.StorageHolder* ClearStorageHolder(ATL.StorageHolder* h)
	{
		ClearStorageHandleRef((ATL.StorageHandle*)h);
		return h;
	}

	internal unsafe static bool AttachStorageHandle(ATL.StorageHandle* h, IStorage* pT)
	{
		int p;
		if (!IsSameStorage(h, pT))
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	internal unsafe static IStorage** GetStorageAddress(ATL.StorageHandle* h)
	{
		IStorage** n = (IStorage**)h;
		return n;
	}

	internal unsafe static IStorage* GetStorageHandle(ATL.StorageHandle* h)
	{
		IStorage* n = *(IStorage**)h;
		return n;
	}

	/// <summary>
	/// Inserts nothing itself. It makes n an iterator at the node that FindValueNode returns for
	/// *_Keyval, with the set's head from GetValueSetStart as its container.
	/// </summary>
	internal unsafe static std.MapNodeBase* InsertKeyedValue(std.ValueSetHandle* h, std.MapNodeBase* n, uint* _Keyval)
	{
		InitMapNode(n, FindValueNode(h, _Keyval), GetValueSetStart(h));
		std.MapNodeBase* p = n;
		return p;
	}

	/// <summary>
	/// Makes n an iterator at the node whose pointer is stored in the head link's first word, with
	/// that head as its container.
	/// </summary>
	internal unsafe static std.MapNodeBase* CopyValueRange(std.ValueSetHandle* h, std.MapNodeBase* n)
	{
		std.MapNodeLink* p = GetValueSetStart(h);
		InitMapNode(n, *(std.MapNodeValue**)p, p);
		std.MapNodeBase* s = n;
		return s;
	}

	/// <summary>
	/// Destroys every node from GetValueSetStart up to GetValueSetEnd through DestroyValueRange.
	/// ReleaseValueSet reaches this method through a pointer cast.
	/// </summary>
	internal unsafe static void ReleaseValueSetHandle(std.ValueSetHandle* h)
	{
		std.MapNodeLink* n = GetValueSetStart(h);
		DestroyValueRange(n, GetValueSetEnd(h));
	}

	/// <summary>
	/// Same pattern as InitFilterPropVector: the container's first word is the element pointer, and
	/// the container is recorded as the iterator's owner.
	/// </summary>
	internal unsafe static std.StringIteratorHolder* CopyIteratorRange(std.StringSetHolder* h, std.StringIteratorHolder* n)
	{
		std.StringSetContainer* p = (std.StringSetContainer*)h;
		InitStringContainer(n, *(ATL.WideStringHandle**)p, (std._Container_base0*)IdentityAgm(p));
		std.StringIteratorHolder* s = n;
		return s;
	}

	/// <summary>
	/// Passes _Val through IdentityHandle to InsertStringNode. That method emplaces it with
	/// EmplaceStringNode and does not use the handle that comes back.
	/// </summary>
	internal unsafe static void InsertStringValue(std.StringSetHolder* h, ATL.WideStringHandle* _Val)
	{
		InsertStringNode(h, IdentityHandle(_Val));
	}

	internal unsafe static void InsertStringNode(std.StringSetHolder* h, ATL.WideStringHandle* n)
	{
		ATL.WideStringHandle* p = EmplaceStringNode(h, IdentityHandleAlt(n));
	}

	internal unsafe static void ClearStringSet(std.StringSetHolder* h)
	{
		ClearStringSetNodes(h);
	}

	/// <summary>
	/// Makes n a list iterator at the node named by the first word of the list's start link.
	/// </summary>
	internal unsafe static std.ListNodeBase* CopyPairList(std.PairListHandle* h, std.ListNodeBase* n)
	{
		std.ListNodeLink* p = GetPairListStart(h);
		InitListNode(n, *(std.ListNodeValue**)p, p);
		std.ListNodeBase* s = n;
		return s;
	}

	/// <summary>
	/// Tears down the pair list from GetPairListStart up to GetPairListEnd through
	/// DestroyPairListRange.
	/// </summary>
	internal unsafe static void ReleasePairListHandle(std.PairListHandle* h)
	{
		std.ListNodeLink* n = GetPairListStart(h);
		DestroyPairListRange(n, GetPairListEnd(h));
	}

	/// <summary>
	/// Sets n to the node that FindIndexedNode returns for *_Keyval, with the index head as the
	/// container. Returns n.
	/// </summary>
	internal unsafe static std.NodeIteratorHolder* InsertIndexedNode(std.NodeIndexHandle* h, std.NodeIteratorHolder* n, int* _Keyval)
	{
		InitNodeIndex(n, FindIndexedNode(h, _Keyval), GetNodeIndexStart(h));
		std.NodeIteratorHolder* p = n;
		return p;
	}

	internal unsafe static std.NodeIteratorHolder* CopyIndexRange(std.NodeIndexHandle* h, std.NodeIteratorHolder* n)
	{
		std.NodeIndexLink* p = GetNodeIndexStart(h);
		InitNodeIndex(n, *(std.NodeIndexValue**)p, p);
		std.NodeIteratorHolder* s = n;
		return s;
	}

	/// <summary>
	/// Tears down the node index from its start link to the end given by GetNodeIndexEnd.
	/// ReleaseNodeList reaches this method through a pointer cast.
	/// </summary>
	internal unsafe static void ReleaseNodeIndex(std.NodeIndexHandle* h)
	{
		std.NodeIndexLink* n = GetNodeIndexStart(h);
		DestroyNodeIndexRange(n, GetNodeIndexEnd(h));
	}

	/// <summary>
	/// Finds the string key with FindKeyedString and makes n an iterator at that node. The key
	/// map's head, taken from CastToAex, becomes the container.
	/// </summary>
	internal unsafe static std.KeyMapNodeBase* InsertKeyedString(std.KeyMapHandle* h, std.KeyMapNodeBase* n, ATL.WideStringHandle* _Keyval)
	{
		InitKeyMapNode(n, FindKeyedString(h, _Keyval), CastToAex(h));
		std.KeyMapNodeBase* p = n;
		return p;
	}

	internal unsafe static std.KeyMapNodeBase* CopyKeyedRange(std.KeyMapHandle* h, std.KeyMapNodeBase* n)
	{
		std.KeyMapNodeLink* p = CastToAex(h);
		InitKeyMapNode(n, *(std.KeyMapNodeValue**)p, p);
		std.KeyMapNodeBase* s = n;
		return s;
	}

	/// <summary>
	/// Destroys the key map's nodes between the head link from CastToAex and the end from
	/// CastToAfuFromAeo.
	/// </summary>
	internal unsafe static void ReleaseKeyMapHead(std.KeyMapHandle* h)
	{
		std.KeyMapNodeLink* n = CastToAex(h);
		DestroyKeyMapRange(n, CastToAfuFromAeo(h));
	}

	/// <summary>
	/// The pair variant below uses the head link from CastToAez, while the Bw variant uses
	/// CastToAezCopy. Both look up *_Keyval with FindTreeIndexNode.
	/// </summary>
	internal unsafe static std.PairNodeBase* InsertPairIndexed(std.TreeIndexHolder* h, std.PairNodeBase* n, int* _Keyval)
	{
		InitPairNode(n, FindTreeIndexNode(h, _Keyval), CastToAez(h));
		std.PairNodeBase* p = n;
		return p;
	}

	internal unsafe static std.BwNodeHolder* InsertBwIndexed(std.TreeIndexHolder* h, std.BwNodeHolder* n, int* _Keyval)
	{
		InitBwNode(n, FindTreeIndexNode(h, _Keyval), CastToAezCopy(h));
		std.BwNodeHolder* p = n;
		return p;
	}

	internal unsafe static std.PairNodeBase* CopyPairRange(std.TreeIndexHolder* h, std.PairNodeBase* n)
	{
		std.PairNodeLink* p = CastToAez(h);
		InitPairNode(n, *(std.PairNodeValue**)p, p);
		std.PairNodeBase* s = n;
		return s;
	}

	internal unsafe static std.BwNodeHolder* CopyBwRange(std.TreeIndexHolder* h, std.BwNodeHolder* n)
	{
		std.PairNodeLink* p = CastToAezCopy(h);
		InitBwNode(n, *(std.PairNodeValue**)p, p);
		std.BwNodeHolder* s = n;
		return s;
	}

	/// <summary>
	/// Tears down the tree index from the CastToAezCopy link to the CastToAfv end. ReleaseSmartList
	/// reaches this method through a pointer cast.
	/// </summary>
	internal unsafe static void ReleaseTreeIndex(std.TreeIndexHolder* h)
	{
		std.PairNodeLink* n = CastToAezCopy(h);
		DestroyTreeRange(n, CastToAfv(h));
	}

	internal unsafe static std.StringPointer* AssignFromPointer(std.StringPointer* h, char* _Ptr)
	{
		std.StringPointer* n = AssignWideString(h, _Ptr);
		return n;
	}

	/// <summary>
	/// Moves _Right's string into h and returns h in both branches.
	/// </summary>
	internal unsafe static std.StringPointer* MoveAssignStringPointer(std.StringPointer* h, std.StringPointer* _Right)
	{
		std.StringPointer* n;
		// On self-assignment h is returned untouched. Without this check, TidyString would free
		// the very buffer that TakeString then tries to take over.
		if (h == IdentityIuAlt(_Right))
		{
			n = h;
		}
		else
		{
			// Order: fetch both allocators, empty h with TidyString, let DestroyNx act on the
			// allocator pair, and only then take over _Right's storage with TakeString.
			std.AllocatorHolder* p;
			std.AllocatorHolder* s = GetStringAllocator(h);
			p = GetStringAllocator(_Right);
			TidyString(h);
			DestroyNx(s, p);
			TakeString(h, _Right);
			n = h;
		}
		return n;
	}

	internal unsafe static sbyte* GetCharPointerFromIt(std.CharIteratorBase* h)
	{
		sbyte* n = GetStringChars((std.StringCharPointer*)h);
		return n;
	}

	/// <summary>
	/// The strings count as equal when CompareWideStrings returns 0 for str1 against str2's
	/// character data. Any nonzero result, of either sign, means they differ.
	/// </summary>
	internal unsafe static bool AreStringsEqual(ATL.WideStringHandle* str1, ATL.WideStringHandle* str2)
	{
		int n;
		if (CompareWideStrings(str1, ToWideChars((ATL.WideStringSource*)str2)) == 0)
		{
			n = 1;
		}
		else
		{
			n = 0;
		}
		bool h = n != 0;
		return h;
	}

	internal unsafe static std.FilterPropList* InitFilterPropContainer(std.FilterPropList* h, CIFilterProp* A_0, std._Container_base0* A_1)
	{
		InitFilterPropNode((std.FilterPropNode*)h, A_0, A_1);
		return h;
	}

	internal unsafe static std.MapNodeBase* InitMapNode(std.MapNodeBase* h, std.MapNodeValue* A_0, std.MapNodeLink* A_1)
	{
		InitMapIterator((std.MapIteratorHolder*)h, A_0, A_1);
		return h;
	}

	internal unsafe static std.StringIteratorHolder* InitStringContainer(std.StringIteratorHolder* h, ATL.WideStringHandle* A_0, std._Container_base0* A_1)
	{
		InitStringIterator((std.StringIteratorBase*)h, A_0, A_1);
		return h;
	}

	internal unsafe static std.ListNodeBase* InitListNode(std.ListNodeBase* h, std.ListNodeValue* A_0, std.ListNodeLink* A_1)
	{
		InitListIterator((std.ListIteratorBase*)h, A_0, A_1);
		return h;
	}

	internal unsafe static std.NodeIteratorHolder* InitNodeIndex(std.NodeIteratorHolder* h, std.NodeIndexValue* A_0, std.NodeIndexLink* A_1)
	{
		InitNodeIteratorBase((std.NodeIteratorBase*)h, A_0, A_1);
		return h;
	}

	internal unsafe static std.KeyMapNodeBase* InitKeyMapNode(std.KeyMapNodeBase* h, std.KeyMapNodeValue* A_0, std.KeyMapNodeLink* A_1)
	{
		InitKeyIteratorBase((std.KeyIteratorBase*)h, A_0, A_1);
		return h;
	}

	internal unsafe static std.PairNodeBase* InitPairNode(std.PairNodeBase* h, std.PairNodeValue* A_0, std.PairNodeLink* A_1)
	{
		InitPairIterator((std.PairIteratorBase*)h, A_0, A_1);
		return h;
	}

	/// <summary>
	/// A Bw node has the same layout as a pair node here, so it reuses InitPairNode through a
	/// pointer cast.
	/// </summary>
	internal unsafe static std.BwNodeHolder* InitBwNode(std.BwNodeHolder* h, std.PairNodeValue* A_0, std.PairNodeLink* A_1)
	{
		InitPairNode((std.PairNodeBase*)h, A_0, A_1);
		return h;
	}

	internal unsafe static std.NodeIteratorBase* InitNodeIteratorBase(std.NodeIteratorBase* h, std.NodeIndexValue* A_0, std.NodeIndexLink* A_1)
	{
		InitPairIteratorBase((std.PairIteratorHolder*)h, A_0, A_1);
		return h;
	}

	internal unsafe static std.KeyIteratorBase* InitKeyIteratorBase(std.KeyIteratorBase* h, std.KeyMapNodeValue* A_0, std.KeyMapNodeLink* A_1)
	{
		InitKeyIterator((std.KeyIteratorHolder*)h, A_0, A_1);
		return h;
	}

	internal unsafe static std.KeyHandle* CopyKeyHandle(std.KeyHandle* _Val)
	{
		std.KeyHandle* h = IdentityAdk(_Val);
		return h;
	}

	internal unsafe static std.PairNodeHandle* CopyPairHandle(std.PairNodeHandle* _Val)
	{
		std.PairNodeHandle* h = IdentityAdj(_Val);
		return h;
	}

	internal unsafe static std.PairNodeHandle* CopyBwHandle(std.PairNodeHandle* _Val)
	{
		std.PairNodeHandle* h = IdentityAdjAlt(_Val);
		return h;
	}

	internal unsafe static std.NodeHandle* CopyNodeHandle(std.NodeHandle* _Val)
	{
		std.NodeHandle* h = IdentityAdh(_Val);
		return h;
	}

	/// <summary>
	/// The allocator view shares h's address, and no offset is added. The same holds for the
	/// byte-buffer cast below.
	/// </summary>
	internal unsafe static std.StringBufferAllocator* CastToStringBufferRef(std.StringBufferRef* h)
	{
		std.StringBufferAllocator* n = (std.StringBufferAllocator*)h;
		return n;
	}

	internal unsafe static std.ByteBufferAllocator* CastToByteBufferRef(std.ByteBufferRef* h)
	{
		std.ByteBufferAllocator* n = (std.ByteBufferAllocator*)h;
		return n;
	}

	/// <summary>
	/// AssignAdoNoOp runs first with both iterators. The answer depends only on whether their first
	/// words, the element pointers, match.
	/// </summary>
	internal unsafe static bool IsEqualStringIterator(std.StringIteratorBase* h, std.StringIteratorBase* _Right)
	{
		AssignAdoNoOp(h, _Right);
		int p;
		if (*(long*)h == *(long*)_Right)
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	/// <summary>
	/// Steps the element pointer by 8 bytes, so each call moves exactly one 8-byte
	/// ATL.WideStringHandle slot.
	/// </summary>
	internal unsafe static std.StringIteratorBase* AdvanceStringIteratorBase(std.StringIteratorBase* h)
	{
		*(long*)h = *(long*)h + 8L;
		std.StringIteratorBase* n = h;
		return n;
	}

	internal unsafe static ATL.WideStringHandle* GetStringIteratorTarget(std.StringIteratorBase* h)
	{
		ATL.WideStringHandle* n = *(ATL.WideStringHandle**)h;
		return n;
	}

	/// <summary>
	/// Stores the element pointer in the first word, then registers _Pvector as the owner through
	/// AdoptContainer. The other Init routines here repeat these same two steps.
	/// </summary>
	internal unsafe static std.StringIteratorBase* InitStringIterator(std.StringIteratorBase* h, ATL.WideStringHandle* _Parg, std._Container_base0* _Pvector)
	{
		*(ATL.WideStringHandle**)h = _Parg;
		AdoptContainer((std._Iterator_base0*)h, (void*)_Pvector);
		return h;
	}

	/// <summary>
	/// Exchanges the two raw IStream pointers with no AddRef or Release. Each holder takes over the
	/// other's reference, and reference counts stay unchanged.
	/// </summary>
	internal unsafe static void SwapStreamHandles(ATL.StreamHandle* h, ATL.StreamHandle* other)
	{
		IStream* n = *(IStream**)h;
		*(long*)h = *(long*)other;
		*(IStream**)other = n;
	}

	/// <summary>
	/// Zeroes the held pointer without a Release call. Any reference it held has to be owned or
	/// released elsewhere. The other Clear*Handle methods below work the same way.
	/// </summary>
	internal unsafe static ATL.StreamHandle* ClearStreamHandle(ATL.StreamHandle* h)
	{
		*(long*)h = 0L;
		return h;
	}

	internal unsafe static ATL.StatStgEnumHandle* ClearStatStgHandle(ATL.StatStgEnumHandle* h)
	{
		*(long*)h = 0L;
		return h;
	}

	internal unsafe static std.NodeHandle* GetNodeBaseHandle(std.NodeIteratorHolder* h)
	{
		std.NodeHandle* n = GetAdhAtOffset((std.NodeIteratorBase*)h);
		return n;
	}

	/// <summary>
	/// Node-index iterators are equal only when their first words, the node pointers, match.
	/// </summary>
	internal unsafe static bool IsEqualNodeIterator(std.NodeIteratorBase* h, std.NodeIteratorBase* _Right)
	{
		int p;
		if (*(long*)h == *(long*)_Right)
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	internal unsafe static std.PairIteratorHolder* InitPairIteratorBase(std.PairIteratorHolder* h, std.NodeIndexValue* _Pnode, std.NodeIndexLink* _Plist)
	{
		*(std.NodeIndexValue**)h = _Pnode;
		AdoptContainer((std._Iterator_base0*)h, (void*)_Plist);
		return h;
	}

	internal unsafe static std.PairNodeHandle* GetBwHandle(std.BwNodeHolder* h)
	{
		std.PairNodeHandle* n = GetPairNodeAddress((std.PairNodeBase*)h);
		return n;
	}

	/// <summary>
	/// The node address is the iterator's first word. The value lies 32 bytes past it, and that
	/// address is returned, not a copy of the value.
	/// </summary>
	internal unsafe static std.PairNodeHandle* GetPairNodeAddress(std.PairNodeBase* h)
	{
		std.PairNodeHandle* n = (std.PairNodeHandle*)(*(long*)h + 32L);
		return n;
	}

	internal unsafe static std.PairIteratorBase* InitPairIterator(std.PairIteratorBase* h, std.PairNodeValue* _Pnode, std.PairNodeLink* _Plist)
	{
		*(std.PairNodeValue**)h = _Pnode;
		AdoptContainer((std._Iterator_base0*)h, (void*)_Plist);
		return h;
	}

	internal unsafe static void CopyTreeHandle(std.TreeHolder* h, std.TreeHolder* _Other)
	{
		CopyTreeRef((std.TreeHandle*)h, (std.TreeHandle*)_Other);
	}

	/// <summary>
	/// The held reference is released after the new one is assigned, so the old value is not kept
	/// alive.
	/// </summary>
	internal unsafe static std.TreeHolder* AssignTreeHandle(std.TreeHolder* h, std.TreeHolder* _Right)
	{
		std.TreeHolder old = *h;
		// old is a bitwise snapshot of h, taken before AssignTreeRef overwrites h. This is what
		// lets ReleaseTreeRef act on the previous value afterwards.
		AssignTreeRef((std.TreeHandle*)h, (std.TreeHandle*)IdentityAdw(_Right));
		ReleaseTreeRef((std.TreeHandle*)&old);
		return h;
	}

	internal unsafe static std.KeyHandle* GetKeyMapHandle(std.KeyMapNodeBase* h)
	{
		std.KeyHandle* n = GetAdkAtOffset((std.KeyIteratorBase*)h);
		return n;
	}

	internal unsafe static std.KeyIteratorHolder* InitKeyIterator(std.KeyIteratorHolder* h, std.KeyMapNodeValue* _Pnode, std.KeyMapNodeLink* _Plist)
	{
		*(std.KeyMapNodeValue**)h = _Pnode;
		AdoptContainer((std._Iterator_base0*)h, (void*)_Plist);
		return h;
	}

	internal unsafe static bool IsEqualMapNode(std.MapNodeBase* h, std.MapNodeBase* _Right)
	{
		int p;
		if (*(long*)h == *(long*)_Right)
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	internal unsafe static std.MapIteratorHolder* InitMapIterator(std.MapIteratorHolder* h, std.MapNodeValue* _Pnode, std.MapNodeLink* _Plist)
	{
		*(std.MapNodeValue**)h = _Pnode;
		AdoptContainer((std._Iterator_base0*)h, (void*)_Plist);
		return h;
	}

	internal unsafe static bool IsEqualListNode(std.ListNodeBase* h, std.ListNodeBase* _Right)
	{
		int p;
		if (*(long*)h == *(long*)_Right)
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	internal unsafe static std.ListIteratorBase* InitListIterator(std.ListIteratorBase* h, std.ListNodeValue* _Pnode, std.ListNodeLink* _Plist)
	{
		*(std.ListNodeValue**)h = _Pnode;
		AdoptContainer((std._Iterator_base0*)h, (void*)_Plist);
		return h;
	}

	internal unsafe static ATL.StatPropsEnumHandle* ClearStatPropsHandle(ATL.StatPropsEnumHandle* h)
	{
		*(long*)h = 0L;
		return h;
	}

	internal unsafe static ATL.PropertyStorageHolder* AttachPropertyStorageHolder(ATL.PropertyStorageHolder* h, IPropertyStorage* lp)
	{
		AttachPropertyStorageHandle((ATL.PropertyStorageHandle*)h, lp);
		return h;
	}

	/// <summary>
	/// Raw exchange of the two IPropertyStorage pointers, with no AddRef or Release, so ownership
	/// simply changes sides.
	/// </summary>
	internal unsafe static void SwapPropertyStorage(ATL.PropertyStorageHandle* h, ATL.PropertyStorageHandle* other)
	{
		IPropertyStorage* n = *(IPropertyStorage**)h;
		*(long*)h = *(long*)other;
		*(IPropertyStorage**)other = n;
	}

	internal unsafe static ATL.PropertyStorageHandle* ClearPropertyStorageHandle(ATL.PropertyStorageHandle* h)
	{
		*(long*)h = 0L;
		return h;
	}

	internal unsafe static ATL.PropertySetEnumHandle* ClearPropertySetEnumHandle(ATL.PropertySetEnumHandle* h)
	{
		*(long*)h = 0L;
		return h;
	}

	internal unsafe static ATL.PropertySetHandle* ClearPropertySetStorage(ATL.PropertySetHandle* h)
	{
		*(long*)h = 0L;
		return h;
	}

	internal unsafe static ATL.FilterHandle* ClearFilterHandle(ATL.FilterHandle* h)
	{
		*(long*)h = 0L;
		return h;
	}

	/// <summary>
	/// AssignAbmNoOp runs first with both nodes. Equality then rests only on the first words
	/// matching.
	/// </summary>
	internal unsafe static bool IsEqualFilterPropItem(std.FilterPropNode* h, std.FilterPropNode* _Right)
	{
		AssignAbmNoOp(h, _Right);
		int p;
		if (*(long*)h == *(long*)_Right)
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		bool n = p != 0;
		return n;
	}

	/// <summary>
	/// Advances 192 bytes, exactly one CIFilterProp slot in the vector.
	/// </summary>
	internal unsafe static std.FilterPropNode* AdvanceFilterPropNode(std.FilterPropNode* h)
	{
		*(long*)h = *(long*)h + 192L;
		std.FilterPropNode* n = h;
		return n;
	}

	internal unsafe static CIFilterProp* GetFilterPropValue(std.FilterPropNode* h)
	{
		CIFilterProp* n = *(CIFilterProp**)h;
		return n;
	}

	/// <summary>
	/// Same store-then-AdoptContainer pattern as InitStringIterator, for CIFilterProp elements.
	/// </summary>
	internal unsafe static std.FilterPropNode* InitFilterPropNode(std.FilterPropNode* h, CIFilterProp* _Parg, std._Container_base0* _Pvector)
	{
		*(CIFilterProp**)h = _Parg;
		AdoptContainer((std._Iterator_base0*)h, (void*)_Pvector);
		return h;
	}

	internal unsafe static ATL.StorageHandle* ClearStorageHandleRef(ATL.StorageHandle* h)
	{
		*(long*)h = 0L;
		return h;
	}

	/// <summary>
	/// The start link is the handle's own address, passed through IdentityAer. The end comes from
	/// CastToAfo on the same address, so both bounds derive from h.
	/// </summary>
	internal unsafe static std.MapNodeLink* GetValueSetStart(std.ValueSetHandle* h)
	{
		std.MapNodeLink* n = IdentityAer((std.MapNodeLink*)h);
		return n;
	}

	internal unsafe static std.ValueSetIteratorRef* GetValueSetEnd(std.ValueSetHandle* h)
	{
		std.ValueSetIteratorRef* n = CastToAfo((std.ValueSetRef*)h);
		return n;
	}

	internal unsafe static std.ListNodeLink* GetPairListStartRef(std.PairListHandle* h)
	{
		std.ListNodeLink* n = IdentityAet((std.ListNodeLink*)h);
		return n;
	}

	internal unsafe static std.ListNodeLink* GetPairListStart(std.PairListHandle* h)
	{
		std.ListNodeLink* n = IdentityAetAlt((std.ListNodeLink*)h);
		return n;
	}

	internal unsafe static std.TreeNodeLink* GetPairListEnd(std.PairListHandle* h)
	{
		std.TreeNodeLink* n = CastToAfq((std.TreeNodeRef*)h);
		return n;
	}

	internal unsafe static std.NodeIndexLink* GetNodeIndexStartRef(std.NodeIndexHandle* h)
	{
		std.NodeIndexLink* n = IdentityAev((std.NodeIndexLink*)h);
		return n;
	}

	internal unsafe static std.NodeIndexLink* GetNodeIndexStart(std.NodeIndexHandle* h)
	{
		std.NodeIndexLink* n = IdentityAevAlt((std.NodeIndexLink*)h);
		return n;
	}

	/// <summary>
	/// The end bound that ReleaseNodeIndex uses comes from CastToAfs on the same handle address as
	/// the start link.
	/// </summary>
	internal unsafe static std.NodeIndexIteratorRef* GetNodeIndexEnd(std.NodeIndexHandle* h)
	{
		std.NodeIndexIteratorRef* n = CastToAfs((std.NodeIndexRef*)h);
		return n;
	}

	/// <summary>
	/// The body is empty. Calls return without touching h or _Ptr.
	/// </summary>
	internal unsafe static void InitKeyMapPointerNoOp(std.KeyMapNodeLink* h, std.KeyMapNodeValue* _Ptr)
	{
	}
}
