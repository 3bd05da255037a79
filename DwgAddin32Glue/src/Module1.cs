/*
 * Provides static wrappers over native structures laid out with 32-bit pointers. Containers keep
 * their first, last and end pointers at byte offsets 12, 16 and 20. Checked iterators keep an
 * owner word at offset 0 and an element pointer at offset 4. Reference-counted holders keep a raw
 * pointer word followed by a count object at offset 4. Element sizes follow from the shifts and
 * divisions applied to pointer differences: 4, 16, 28, 8 and 504 bytes. Vault entry points test
 * curDoc() and CheckVaultService() before handing their arguments to external helpers, and
 * checkFileOpen caches one bvs(10) result in pf, guarded by bit 0 of yi.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Placement form: ignores size and returns _Where unchanged, so nothing is allocated; the
	/// caller must supply storage large enough for the object.
	/// </summary>
	internal static unsafe void* @new(uint size, void* _Where)
	{
		void* ptr = _Where;
		return ptr;
	}

	internal unsafe static void delete(void* ptr, void* where)
	{
	}

	/// <summary>
	/// Stores _Pcont as a 32-bit value in the first word of cont and returns cont, so the
	/// one-argument overload can read the container back later.
	/// </summary>
	internal unsafe static std._Aux_cont* _Getcont(std._Aux_cont* cont, std._Container_base_aux* _Pcont)
	{
		*(int*)cont = (int)_Pcont;
		return cont;
	}

	/// <summary>
	/// Reverse of the two-argument overload: reads the first word back as a container pointer, so a
	/// zero word yields null.
	/// </summary>
	internal unsafe static std._Container_base_aux* _Getcont(std._Aux_cont* cont)
	{
		std._Container_base_aux* ptr = (std._Container_base_aux*)*(int*)cont;
		return ptr;
	}

	internal static unsafe std._Container_base_aux* _Getcont(std._Container_base_aux* cont)
	{
		return cont;
	}

	/// <summary>
	/// bde receives the two containers' addresses and bdf receives the values of their first words,
	/// in that order.
	/// </summary>
	internal unsafe static void _Swap(std._Container_base_aux* cont, std._Container_base_aux* _Right)
	{
		bde((std._Aux_cont**)cont, (std._Aux_cont**)_Right);
		bdf(*(int*)cont, *(int*)_Right);
	}

	internal unsafe static void _Swap(std._Container_base_aux* cont)
	{
	}

	/// <summary>
	/// Clears the owner word so the iterator starts unattached; _Inside reports false for it until
	/// _Adopt runs.
	/// </summary>
	internal unsafe static std._Iterator_base_aux* _Iterator_base_aux(std._Iterator_base_aux* it)
	{
		*(int*)it = 0;
		return it;
	}

	/// <summary>
	/// Copies the container's first word into the iterator's owner word, which _Same_op later
	/// compares to tell whether two iterators share an owner.
	/// </summary>
	internal unsafe static void _Adopt(std._Iterator_base_aux* it, std._Container_base_aux* _Pcont)
	{
		*(int*)it = *(int*)_Pcont;
	}

	/// <summary>
	/// Returns true when both owner words match; equal requires this before it compares positions.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool _Same_op(std._Iterator_base_aux* it, std._Iterator_base_aux* _Other)
	{
		int num;
		if (*(int*)it == *(int*)_Other)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		bool flag = num != 0;
		return flag;
	}

	/// <summary>
	/// True when the owner word is nonzero; the deref and increment routines call the
	/// invalid-parameter handler when this is false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool _Inside(std._Iterator_base_aux* it)
	{
		int num;
		if (*(int*)it != 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		bool flag = num != 0;
		return flag;
	}

	/// <summary>
	/// Deletes the Windows critical section at the start of section and returns 0; the section must
	/// already be initialised and must not be used afterwards.
	/// </summary>
	internal unsafe static int Term(ATL.CComCriticalSection* section)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
		int num = 0;
		return num;
	}

	internal unsafe static ATL.CAtlReleaseManagedClassFactories* CAtlReleaseManagedClassFactories(ATL.CAtlReleaseManagedClassFactories* factories)
	{
		return factories;
	}

	/// <summary>
	/// A lock word of 0 is the unlocked state that scoped_lock's exchange loop waits for.
	/// </summary>
	internal unsafe static boost.detail.lightweight_mutex* lightweight_mutex(boost.detail.lightweight_mutex* mutex)
	{
		*(int*)mutex = 0;
		return mutex;
	}

	/// <summary>
	/// Stores the mutex address, then spins: InterlockedExchange writes 1 and returns the previous
	/// value, so the loop exits only when it reads 0, meaning this caller took the lock. Each
	/// failed attempt sleeps 1 ms. Every acquired lock needs exactly one release_scoped_lock, or
	/// all later callers spin without end.
	/// </summary>
	internal unsafe static boost.detail.lightweight_mutex.scoped_lock* scoped_lock(boost.detail.lightweight_mutex.scoped_lock* lockPtr, boost.detail.lightweight_mutex* m)
	{
		*(int*)lockPtr = (int)m;
		while (InterlockedExchange((int*)*(int*)lockPtr, 1) != 0)
		{
			Sleep(1u);
		}
		return lockPtr;
	}

	/// <summary>
	/// Writes 0 through the stored mutex pointer, which lets one spinning scoped_lock leave its
	/// loop.
	/// </summary>
	internal unsafe static void release_scoped_lock(boost.detail.lightweight_mutex.scoped_lock* lockPtr)
	{
		InterlockedExchange((int*)*(int*)lockPtr, 0);
	}

	/// <summary>
	/// A zero count pointer marks an empty holder, which release_shared_count then skips.
	/// </summary>
	internal unsafe static boost.detail.shared_count* shared_count(boost.detail.shared_count* count)
	{
		*(int*)count = 0;
		return count;
	}

	/// <summary>
	/// Passes a nonzero count pointer to abw; for a zero pointer the call does nothing, so
	/// releasing an empty holder has no effect.
	/// </summary>
	internal unsafe static void release_shared_count(boost.detail.shared_count* count)
	{
		if (*(int*)count != 0)
		{
			abw((boost.detail.sp_counted_base*)*(int*)count);
		}
	}

	/// <summary>
	/// Exchanges the two count pointers through a temporary; no reference count is touched, so only
	/// ownership moves.
	/// </summary>
	internal unsafe static void swap(boost.detail.shared_count* count, boost.detail.shared_count* r)
	{
		boost.detail.sp_counted_base* ptr = (boost.detail.sp_counted_base*)*(int*)r;
		*(int*)r = *(int*)count;
		*(int*)count = (int)ptr;
	}

	/// <summary>
	/// True only when byo returns 0 for the pair when called with the extra arguments 0 and 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool string_equals(std.ch* str1, std.ch* str2)
	{
		bool flag = byo(str1, str2, 0, 1) == 0;
		return flag;
	}

	internal unsafe static void destroy(std.cn* list)
	{
		ani((std.bq*)list);
	}

	/// <summary>
	/// Delegates the copy to anj and returns left, so calls can be chained.
	/// </summary>
	internal unsafe static std.cn* assign(std.cn* left, std.cn* right)
	{
		anj((std.bq*)left, (std.bq*)right);
		return left;
	}

	/// <summary>
	/// Builds a managed string from the null-terminated 8-bit buffer that bsl returns; the buffer
	/// must stay valid for the duration of the call.
	/// </summary>
	internal unsafe static string to_managed_string(std.ch* s)
	{
		string result = new string((sbyte*)bsl(s));
		return result;
	}

	/// <summary>
	/// The count object sits 4 bytes into the holder, after the raw pointer word; releasing that
	/// count is all this overload does.
	/// </summary>
	internal unsafe static void destroy(boost.cq* ptr)
	{
		release_shared_count((boost.detail.shared_count*)((nint)ptr + 4));
	}

	internal unsafe static void destroy(boost.cr* ptr)
	{
		release_shared_count((boost.detail.shared_count*)((nint)ptr + 4));
	}

	/// <summary>
	/// Returns false, with no call to bsy, when there is no current document or CheckVaultService
	/// fails; otherwise returns bsy's result, with userSelection passed through to it.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool OpenAdvSaveAsDialog(std.ch* rootNodeVaultPath,
		std.ch* defaultFolder,
		[MarshalAs(UnmanagedType.U1)] bool hideSheetSetFolder,
		std.ch* userSelection)
	{
		if (curDoc() == null)
			return false;

		if (!CheckVaultService())
			return false;
		return bsy(rootNodeVaultPath, defaultFolder, hideSheetSetFolder, userSelection);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetServerType(int* serverType)
	{
		if (!CheckVaultService())
			return false;
		*serverType = brx(bxg());
		return true;
	}

	internal static unsafe void ReportVaultStatistics(AcApDocument* doc)
	{
		bwr(bwq(), doc);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool publishSelectedEntities(std.cv* publishEntities)
	{
		if (empty(publishEntities))
			return false;

		if (curDoc() == null || !CheckVaultService())
			return false;

		bvp(curDoc(), publishEntities);
		return true;
	}

	internal static unsafe void SetDocumentRenderMode(std.ch* source)
	{
		byb(source);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CheckVaultService()
	{
		if (bvs(6))
			return bxh();
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasVaultService()
	{
		return bxi();
	}

	/// <summary>
	/// bvi receives the flag as given and bue receives its opposite, so passing true gives bue
	/// false and passing false gives it true.
	/// </summary>
	internal static void SuppressConsumerToSend([MarshalAs(UnmanagedType.U1)] bool bSuppress)
	{
		bvi(bSuppress);
		bue(bSuppress ? false : true);
	}

	internal static void SuppressConsumerFromReceive([MarshalAs(UnmanagedType.U1)] bool bSuppress)
	{
		bvj(bSuppress);
	}

	internal unsafe static void destroy(boost.cy* ptr)
	{
		release_shared_count((boost.detail.shared_count*)((nint)ptr + 4));
	}

	/// <summary>
	/// Maps mode 0, 1 and 2 to question codes 4, 1 and 2; any other mode returns at once with
	/// acceptedFiles untouched.
	/// </summary>
	internal static unsafe void CollectAcceptedFiles(int* mode, std.cj* fileList, std.cj* acceptedFiles)
	{
		int question;
		switch (*mode)
		{
		case 0:
			question = 4;
			break;
		case 1:
			question = 1;
			break;
		case 2:
			question = 2;
			break;
		default:
			return;
		}

		// answer starts at 0, so the first file is always asked about. After btz returns 2, every
		// later file is added without asking. A return of 1 adds only the current file, and 4
		// stops at once while keeping files already added. Any other value skips the file and asks
		// again for the next one. Example: answers 1, 0, 2 over five files add files 0, 2, 3 and
		// 4.
		int answer = 0;
		for (uint index = 0u; index < size(fileList); index++)
		{
			if (answer != 2)
			{
				answer = btz(question, bxw(at(fileList, index)));
			}
			if (answer == 2 || answer == 1)
			{
				amv(acceptedFiles, at(fileList, index));
			}
			else if (answer == 4)
			{
				return;
			}
		}
	}

	internal unsafe static void destroy(std.da* tree)
	{
		ann((std.bt*)tree);
	}

	internal unsafe static void destroy(std.cz* tree)
	{
		aoq((std.bu*)tree);
	}

	internal unsafe static std.cz* assign(std.cz* left, std.cz* right)
	{
		aop((std.bu*)left, (std.bu*)right);
		return left;
	}

	/// <summary>
	/// Unlike GetServerType, this reads bxk(bxg()) without first checking the vault service.
	/// </summary>
	internal static unsafe long QueryServerValue()
	{
		long value = bxk(bxg());
		return value;
	}

	internal static unsafe void LoadVaultImageList(CImageList* imageList, [MarshalAs(UnmanagedType.U1)] bool treeImgList)
	{
		bwa(imageList, bwc(), treeImgList);
	}

	/// <summary>
	/// Turns the 1-based value from bwb into a 0-based index, shifted up by one for the tree list:
	/// bwb(icon) = 3 gives 2, or 3 when treeImgList is true.
	/// </summary>
	internal static int GetVaultImageIndex(int icon, [MarshalAs(UnmanagedType.U1)] bool treeImgList)
	{
		int offset = treeImgList ? 1 : 0;
		int index = (int)bwb(icon) - 1 + offset;
		return index;
	}

	internal static unsafe void BuildVaultMenu(AcApDocument* doc, std.ch* fullFileName, VaultUI.Menu* vaultMenu)
	{
		btc(doc, fullFileName, vaultMenu);
	}

	/// <summary>
	/// Same as the three-argument overload, called with a null document.
	/// </summary>
	internal static unsafe void BuildVaultMenu(std.ch* fullFileName, VaultUI.Menu* vaultMenu)
	{
		btc(null, fullFileName, vaultMenu);
	}

	internal static unsafe void GetVaultStatus(AcApDocument* doc, std.ch* fullPath, std.ci* parents, VaultUI.VaultStatusInfo* statusInfo, [MarshalAs(UnmanagedType.U1)] bool treatNoLocalAsError)
	{
		bta(doc, fullPath, parents, statusInfo, treatNoLocalAsError);
	}

	internal static unsafe void ReportVaultFiles(std.ci* fullPathList)
	{
		bwt(bwq(), fullPathList);
	}

	internal static unsafe void ClearVaultCounter()
	{
		bwv(bwq());
	}

	/// <summary>
	/// Same as the five-argument overload, called with a null document.
	/// </summary>
	internal static unsafe void GetVaultStatus(std.ch* fullPath, std.ci* parents, VaultUI.VaultStatusInfo* statusInfo, [MarshalAs(UnmanagedType.U1)] bool treatNoLocalAsError)
	{
		bta(null, fullPath, parents, statusInfo, treatNoLocalAsError);
	}

	/// <summary>
	/// Does nothing unless bvs(6) is true; unlike CheckVaultService, there is no bxh check here.
	/// </summary>
	internal static unsafe void auto_vault_checkout(AcApDocument* doc, [MarshalAs(UnmanagedType.U1)] bool bPreCheckForEdit, int outDated)
	{
		if (bvs(6))
		{
			bvn(bvm(), doc, bPreCheckForEdit, outDated);
		}
	}

	internal static unsafe void checkFileOpen()
	{
		// Bit 0 of yi marks that pf has been computed, so bvs(10) runs once unless it throws. The
		// bit is set before the call and cleared in the finally block when bvs throws, which lets
		// a later call retry.
		if ((yi & 1u) == 0u)
		{
			yi |= 1u;
			bool initialized = false;
			try
			{
				pf = bvs(10);
				initialized = true;
			}
			finally
			{
				if (!initialized)
				{
					yi &= ~1u;
				}
			}
		}

		// When pf is true, bvh runs first if bvs(7) holds, and then auto_vault_checkout runs for
		// the current document with no edit pre-check and outDated 0.
		if (pf)
		{
			if (bvs(7))
				bvh();
			auto_vault_checkout(curDoc(), false, 0);
		}
	}

	internal static void SetSyncState([MarshalAs(UnmanagedType.U1)] bool state)
	{
		buc(state);
	}

	internal static void SetSyncStates([MarshalAs(UnmanagedType.U1)] bool first, [MarshalAs(UnmanagedType.U1)] bool second)
	{
		bud(first, second);
	}

	internal static void SetSyncPending([MarshalAs(UnmanagedType.U1)] bool pending)
	{
		buf(pending);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSyncPending()
	{
		return bua();
	}

	internal static void SetVaultLoggedin([MarshalAs(UnmanagedType.U1)] bool bVaultLoggedIn)
	{
		bsz(bVaultLoggedIn);
	}

	internal static void RestoreSyncCleanUp()
	{
		bui();
	}

	internal static void RestoreSyncCleanUpSaveAs()
	{
		bty();
	}

	internal static void RestoreSyncCleanUpRename()
	{
		btv();
	}

	internal static void RestoreSyncCleanUpCopy()
	{
		bur();
	}

	internal static void RestoreSyncCleanUpBOM()
	{
		bub();
	}

	internal static void RestoreSyncCleanUpOpen()
	{
		bun();
	}

	internal static void RestoreSyncCleanUpDelete()
	{
		btt();
	}

	internal static void RestoreSyncCleanUpMove()
	{
		buq();
	}

	/// <summary>
	/// The iterator is built at the first pointer (offset 12) with vec as its owner; end builds it
	/// at the last pointer (offset 16).
	/// </summary>
	internal static unsafe std.bl* begin(std.ci* vec, std.bl* it)
	{
		atg(it, *(int*)((nint)vec + 12), (std._Container_base_aux*)vec);
		return it;
	}

	internal static unsafe std.bl* end(std.ci* vec, std.bl* it)
	{
		atg(it, *(int*)((nint)vec + 16), (std._Container_base_aux*)vec);
		return it;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool empty(std.cl* vec)
	{
		return size(vec) == 0u;
	}

	/// <summary>
	/// Copying follows five paths. If vec and other are the same object, vec is returned at once.
	/// An empty other clears vec through aqw. If other fits within vec's size, bdt copies over the
	/// front and aqy handles the leftover tail. If it fits within aqu's capacity, the overlap is
	/// copied and bdu builds the rest. Otherwise the old storage is released and aqx reallocates
	/// before bdu builds every element.
	/// </summary>
	internal static unsafe std.cj* assign(std.cj* vec, std.cj* other)
	{
		if ((nint)vec == (nint)other)
			return vec;

		if (size(other) == 0u)
		{
			aqw(vec);
		}
		else if (size(other) <= size(vec))
		{
			Vault.FileData* newLast = bdt(*(int*)((nint)other + 12), *(int*)((nint)other + 16), *(int*)((nint)vec + 12));
			// bdt returns the position past the last copied element, and aqy receives the range
			// from there to the old last pointer; the new last is first + count * 4, so 3 elements
			// starting at 0x1000 end at 0x100C.
			aqy(vec, newLast, *(int*)((nint)vec + 16));
			*(int*)((nint)vec + 16) = *(int*)((nint)vec + 12) + (int)size(other) * 4;
		}
		else if (size(other) <= aqu(vec))
		{
			// middle splits other at vec's current size: that many elements are copied over the
			// existing ones, bdu builds the remainder after vec's old last, and bdu's return
			// becomes the new last.
			Vault.FileData* middle = (Vault.FileData*)(*(int*)((nint)other + 12) + (int)(size(vec) * 4u));
			bdt(*(int*)((nint)other + 12), middle, *(int*)((nint)vec + 12));
			*(int*)((nint)vec + 16) = (int)bdu(vec, middle, *(int*)((nint)other + 16), *(int*)((nint)vec + 16));
		}
		else
		{
			// First is zero when vec has no storage, so the release is skipped; otherwise the
			// elements go to aqy and the block goes to are with count (end - first) >> 2.
			int first = *(int*)((nint)vec + 12);
			if (first != 0)
			{
				aqy(vec, first, *(int*)((nint)vec + 16));
				are((std.ds*)((nint)vec + 8), first, (uint)(*(int*)((nint)vec + 20) - first >> 2));
			}
			// The last pointer is updated only when aqx returns true.
			if (aqx(vec, size(other)))
			{
				*(int*)((nint)vec + 16) = (int)bdu(vec, *(int*)((nint)other + 12), *(int*)((nint)other + 16), *(int*)((nint)vec + 12));
			}
		}
		return vec;
	}

	internal static unsafe std.bo* begin(std.cj* vec, std.bo* it)
	{
		anq(it, *(int*)((nint)vec + 12), (std._Container_base_aux*)vec);
		return it;
	}

	internal static unsafe std.bo* end(std.cj* vec, std.bo* it)
	{
		anq(it, *(int*)((nint)vec + 16), (std._Container_base_aux*)vec);
		return it;
	}

	/// <summary>
	/// Elements are 4 bytes: last - first = 40 bytes gives a size of 10.
	/// </summary>
	internal static unsafe uint size(std.cj* vec)
	{
		return (uint)(*(int*)((nint)vec + 16) - *(int*)((nint)vec + 12) >> 2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool empty(std.cj* vec)
	{
		return size(vec) == 0u;
	}

	/// <summary>
	/// A position outside [0, size) calls the invalid-parameter handler; the address is first +
	/// _Pos * 4, so position 2 lies 8 bytes past first.
	/// </summary>
	internal static unsafe Vault.FileData* at(std.cj* vec, uint _Pos)
	{
		if (_Pos >= size(vec))
		{
			_invalid_parameter_noinfo();
		}
		Vault.FileData* element = (Vault.FileData*)(*(int*)((nint)vec + 12) + (int)(_Pos * 4u));
		return element;
	}

	/// <summary>
	/// Same check and address arithmetic as at.
	/// </summary>
	internal static unsafe Vault.FileData* at_const(std.cj* vec, uint _Pos)
	{
		if (_Pos >= size(vec))
		{
			_invalid_parameter_noinfo();
		}
		Vault.FileData* element = (Vault.FileData*)(*(int*)((nint)vec + 12) + (int)(_Pos * 4u));
		return element;
	}

	/// <summary>
	/// Same five-path copy as the 4-byte assign, for 16-byte elements: arg serves as size, arf as
	/// capacity, and bdw, ark, bdx and arj fill the roles of bdt, aqy, bdu and aqx.
	/// </summary>
	internal static unsafe std.cp* assign(std.cp* vec, std.cp* other)
	{
		if ((nint)vec == (nint)other)
			return vec;

		if (arg(other) == 0u)
		{
			ari(vec);
		}
		else if (arg(other) <= arg(vec))
		{
			// The new last is first + count * 16, so 2 elements end 32 bytes past first.
			Vault.BaseFileData* newLast = bdw(*(int*)((nint)other + 12), *(int*)((nint)other + 16), *(int*)((nint)vec + 12));
			ark(vec, newLast, *(int*)((nint)vec + 16));
			*(int*)((nint)vec + 16) = *(int*)((nint)vec + 12) + (int)arg(other) * 16;
		}
		else if (arg(other) <= arf(vec))
		{
			Vault.BaseFileData* middle = (Vault.BaseFileData*)(*(int*)((nint)other + 12) + (int)(arg(vec) * 16u));
			bdw(*(int*)((nint)other + 12), middle, *(int*)((nint)vec + 12));
			*(int*)((nint)vec + 16) = (int)bdx(vec, middle, *(int*)((nint)other + 16), *(int*)((nint)vec + 16));
		}
		else
		{
			int first = *(int*)((nint)vec + 12);
			if (first != 0)
			{
				ark(vec, first, *(int*)((nint)vec + 16));
				// The capacity count for the release is (end - first) >> 4.
				arq((std.du*)((nint)vec + 8), first, (uint)(*(int*)((nint)vec + 20) - first >> 4));
			}
			if (arj(vec, arg(other)))
			{
				*(int*)((nint)vec + 16) = (int)bdx(vec, *(int*)((nint)other + 12), *(int*)((nint)other + 16), *(int*)((nint)vec + 12));
			}
		}
		return vec;
	}

	internal static unsafe std.bf* begin(std.cp* vec, std.bf* it)
	{
		asy(it, *(int*)((nint)vec + 12), (std._Container_base_aux*)vec);
		return it;
	}

	internal static unsafe std.bf* end(std.cp* vec, std.bf* it)
	{
		asy(it, *(int*)((nint)vec + 16), (std._Container_base_aux*)vec);
		return it;
	}

	/// <summary>
	/// Calls the invalid-parameter handler when the iterator is unattached or the two iterators
	/// have different owners, then compares the element pointers at offset 4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool equal(std.bq.const_iterator* it, std.bq.const_iterator* _Right)
	{
		if (!_Inside((std._Iterator_base_aux*)it) || !_Same_op((std._Iterator_base_aux*)it, (std._Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)it + 4) == *(int*)((nint)_Right + 4);
	}

	/// <summary>
	/// begin takes its node from the word that ast returns for the tree; end uses the word at byte
	/// 24 of the tree.
	/// </summary>
	internal static unsafe std.bt.iterator* begin(std.bt* tree, std.bt.iterator* it)
	{
		auj(it, *(int*)ast(tree), tree);
		return it;
	}

	internal static unsafe std.bt.iterator* end(std.bt* tree, std.bt.iterator* it)
	{
		auj(it, *(int*)((nint)tree + 24), tree);
		return it;
	}

	/// <summary>
	/// The std.ec overload clears the owner word, and then the element pointer at offset 4 is
	/// zeroed.
	/// </summary>
	internal static unsafe std.bo* construct(std.bo* it)
	{
		construct((std.ec*)it);
		*(int*)((nint)it + 4) = 0;
		return it;
	}

	/// <summary>
	/// Calls the handler when the iterator is unattached, or when its element pointer is at or past
	/// the owner's last pointer (offset 16 of the container that aai returns, compared unsigned);
	/// then returns the element pointer.
	/// </summary>
	internal static unsafe Vault.FileData* deref(std.bo* it)
	{
		if (!_Inside((std._Iterator_base_aux*)it))
		{
			_invalid_parameter_noinfo();
		}
		if ((uint)(*(int*)((nint)it + 4)) >= (uint)(*(int*)((nint)aai((std._Iterator_base_aux*)it) + 16)))
		{
			_invalid_parameter_noinfo();
		}
		return (Vault.FileData*)*(int*)((nint)it + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool not_equal(std.bo* it, std.bo* _Right)
	{
		return !asx(it, _Right);
	}

	/// <summary>
	/// A null object pointer plus an empty count makes an empty holder, whose destroy then does
	/// nothing.
	/// </summary>
	internal static unsafe boost.cq* construct(boost.cq* ptr)
	{
		*(int*)ptr = 0;
		shared_count((boost.detail.shared_count*)((nint)ptr + 4));
		return ptr;
	}

	/// <summary>
	/// get and arrow both return the raw first word without a null check.
	/// </summary>
	internal static unsafe Command.CommandController* get(boost.cq* ptr)
	{
		return (Command.CommandController*)*(int*)ptr;
	}

	internal static unsafe Command.CommandController* arrow(boost.cq* ptr)
	{
		return (Command.CommandController*)*(int*)ptr;
	}

	internal static unsafe Request.IMostRecent* get(boost.cr* ptr)
	{
		return (Request.IMostRecent*)*(int*)ptr;
	}

	internal static unsafe Vault.BaseFileData* deref(std.bg* it)
	{
		if (!_Inside((std._Iterator_base_aux*)it))
		{
			_invalid_parameter_noinfo();
		}
		if ((uint)(*(int*)((nint)it + 4)) >= (uint)(*(int*)((nint)aai((std._Iterator_base_aux*)it) + 16)))
		{
			_invalid_parameter_noinfo();
		}
		return (Vault.BaseFileData*)*(int*)((nint)it + 4);
	}

	/// <summary>
	/// Runs the same checks as deref and then advances one 16-byte element, so incrementing an
	/// iterator already at the last pointer calls the handler.
	/// </summary>
	internal static unsafe std.bg* increment(std.bg* it)
	{
		if (!_Inside((std._Iterator_base_aux*)it))
		{
			_invalid_parameter_noinfo();
		}
		if ((uint)(*(int*)((nint)it + 4)) >= (uint)(*(int*)((nint)aai((std._Iterator_base_aux*)it) + 16)))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((nint)it + 4) += 16;
		return it;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool not_equal(std.bg* it, std.bg* _Right)
	{
		return !asz(it, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool empty(std.cv* vec)
	{
		return atf(vec) == 0u;
	}

	internal static unsafe std.ch* deref(std.bl* it)
	{
		if (!_Inside((std._Iterator_base_aux*)it))
		{
			_invalid_parameter_noinfo();
		}
		if ((uint)(*(int*)((nint)it + 4)) >= (uint)(*(int*)((nint)aai((std._Iterator_base_aux*)it) + 16)))
		{
			_invalid_parameter_noinfo();
		}
		return (std.ch*)*(int*)((nint)it + 4);
	}

	/// <summary>
	/// Advances 28 bytes, matching the division by 28 used in size and capacity for std.ci.
	/// </summary>
	internal static unsafe std.bl* increment(std.bl* it)
	{
		if (!_Inside((std._Iterator_base_aux*)it))
		{
			_invalid_parameter_noinfo();
		}
		if ((uint)(*(int*)((nint)it + 4)) >= (uint)(*(int*)((nint)aai((std._Iterator_base_aux*)it) + 16)))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((nint)it + 4) += 28;
		return it;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool not_equal(std.bl* it, std.bl* _Right)
	{
		return !ath(it, _Right);
	}

	internal static unsafe std.di* begin(std.dh* vec, std.di* it)
	{
		atm(it, *(int*)((nint)vec + 12), (std._Container_base_aux*)vec);
		return it;
	}

	internal static unsafe std.di* end(std.dh* vec, std.di* it)
	{
		atm(it, *(int*)((nint)vec + 16), (std._Container_base_aux*)vec);
		return it;
	}

	internal static unsafe VaacDBXService.FileData* deref(std.dj* it)
	{
		return atk(it);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool not_equal(std.dj* it, std.dj* _Right)
	{
		return !atl(it, _Right);
	}

	internal static unsafe Connectivity.Common.SharedCommands.AutoFileNumberCommand* get(boost.cy* ptr)
	{
		return (Connectivity.Common.SharedCommands.AutoFileNumberCommand*)*(int*)ptr;
	}

	internal static unsafe std.dc* deref(std.bt.const_iterator* it)
	{
		return auk(it);
	}

	internal static unsafe std.bt.const_iterator* increment(std.bt.const_iterator* it)
	{
		aum(it);
		return it;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool not_equal(std.bt.const_iterator* it, std.bt.const_iterator* _Right)
	{
		return !aul(it, _Right);
	}

	internal static unsafe std.bk* begin(std.cs* vec, std.bk* it)
	{
		auv(it, *(int*)((nint)vec + 12), (std._Container_base_aux*)vec);
		return it;
	}

	internal static unsafe std.bk* end(std.cs* vec, std.bk* it)
	{
		auv(it, *(int*)((nint)vec + 16), (std._Container_base_aux*)vec);
		return it;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool empty(std.cs* vec)
	{
		return aus(vec) == 0u;
	}

	/// <summary>
	/// Each destroy overload casts to a related type and forwards the call, some through several
	/// overloads before reaching a native call.
	/// </summary>
	internal static unsafe void destroy(std.dn* value)
	{
		aqf((std.ev*)value);
	}

	internal static unsafe void destroy(std.dq* value)
	{
		aqp((std.ew*)value);
	}

	internal static unsafe void destroy(std.dt* value)
	{
		arc((std.fa*)value);
	}

	internal static unsafe void destroy(std.dv* value)
	{
		aro((std.fb*)value);
	}

	/// <summary>
	/// The std.dx overload reaches arw through std.ej.
	/// </summary>
	internal static unsafe void destroy(std.dx* value)
	{
		destroy((std.ej*)value);
	}

	internal static unsafe void destroy(std.dz* value)
	{
		asb((std.ff*)value);
	}

	/// <summary>
	/// The std.ea overload reaches aqs through ek, eo and er.
	/// </summary>
	internal static unsafe void destroy(std.ea* value)
	{
		destroy((std.ek*)value);
	}

	/// <summary>
	/// The std.eb overload reaches asv through el, ep and es.
	/// </summary>
	internal static unsafe void destroy(std.eb* value)
	{
		destroy((std.el*)value);
	}

	internal static unsafe std.ec* construct(std.ec* it)
	{
		construct((std.em*)it);
		return it;
	}

	internal static unsafe void destroy(std.ee* value)
	{
		atd((std.fh*)value);
	}

	internal static unsafe void destroy(std.ef* value)
	{
		atj((std.fi*)value);
	}

	/// <summary>
	/// The std.eh overload reaches asv through en, eq and et.
	/// </summary>
	internal static unsafe void destroy(std.eh* value)
	{
		destroy((std.en*)value);
	}

	internal static unsafe void destroy(std.ei* value)
	{
		auu((std.fk*)value);
	}

	internal static unsafe void destroy(std.ej* value)
	{
		arw((std.fe*)value);
	}

	internal static unsafe void destroy(std.ek* value)
	{
		destroy((std.eo*)value);
	}

	internal static unsafe void destroy(std.el* value)
	{
		destroy((std.ep*)value);
	}

	/// <summary>
	/// The last step of the construct chain: clears the owner word so the iterator starts
	/// unattached.
	/// </summary>
	internal static unsafe std.em* construct(std.em* it)
	{
		_Iterator_base_aux((std._Iterator_base_aux*)it);
		return it;
	}

	internal static unsafe void destroy(std.en* value)
	{
		destroy((std.eq*)value);
	}

	internal static unsafe void destroy(std.eo* value)
	{
		destroy((std.er*)value);
	}

	internal static unsafe void destroy(std.ep* value)
	{
		destroy((std.es*)value);
	}

	internal static unsafe void destroy(std.eq* value)
	{
		destroy((std.et*)value);
	}

	internal static unsafe void destroy(std.er* value)
	{
		aqs((std.ey*)value);
	}

	internal static unsafe void destroy(std.es* value)
	{
		asv((std.fg*)value);
	}

	internal static unsafe void destroy(std.et* value)
	{
		asv((std.fg*)value);
	}

	/// <summary>
	/// Zero when there is no storage; otherwise (end - first) / 28, so 280 bytes of storage give
	/// 10.
	/// </summary>
	internal static unsafe uint capacity(std.ci* vec)
	{
		int first = *(int*)((nint)vec + 12);
		if (first == 0)
		{
			return 0u;
		}
		return (uint)((*(int*)((nint)vec + 20) - first) / 28);
	}

	internal static unsafe std.eu* end(std.ci* vec, std.eu* it)
	{
		azj(it, *(int*)((nint)vec + 16), (std._Container_base_aux*)vec);
		return it;
	}

	/// <summary>
	/// Uses a true division because 28 is not a power of two; 84 bytes between first and last give
	/// 3.
	/// </summary>
	internal static unsafe uint size(std.ci* vec)
	{
		return (uint)((*(int*)((nint)vec + 16) - *(int*)((nint)vec + 12)) / 28);
	}

	/// <summary>
	/// bdz fills _Count elements at _Ptr from _Val, using the allocator at offset 8; the result is
	/// the address just past them, _Ptr + _Count * 28.
	/// </summary>
	internal static unsafe std.ch* fill(std.ci* vec, std.ch* _Ptr, uint _Count, std.ch* _Val)
	{
		bdz(_Ptr, _Count, _Val, (std.dl*)((nint)vec + 8));
		return (std.ch*)((nint)_Ptr + (int)(_Count * 28u));
	}

	/// <summary>
	/// Returns left unchanged; nothing is copied.
	/// </summary>
	internal static unsafe std.dl* assign(std.dl* left, std.dl* right)
	{
		return left;
	}

	/// <summary>
	/// All three pointers are cleared first, so vec is empty on every path out. A zero capacity
	/// returns false with no allocation. When avh(vec) is below the request, avj is called instead
	/// of allocating. Otherwise avm allocates and end becomes first + _Capacity * 504, so 2
	/// elements span 1008 bytes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool buy(std.de* vec, uint _Capacity)
	{
		*(int*)((nint)vec + 12) = 0;
		*(int*)((nint)vec + 16) = 0;
		*(int*)((nint)vec + 20) = 0;
		if (_Capacity == 0u)
		{
			return false;
		}

		if (avh(vec) < _Capacity)
		{
			avj();
		}
		else
		{
			int first = (int)avm((std.dm*)((nint)vec + 8), _Capacity);
			*(int*)((nint)vec + 12) = first;
			*(int*)((nint)vec + 16) = first;
			*(int*)((nint)vec + 20) = first + (int)_Capacity * 504;
		}
		return true;
	}

	/// <summary>
	/// The elements go to avi and the storage goes to avl with count (end - first) / 504; all three
	/// pointers are then reset, so a second tidy does nothing.
	/// </summary>
	internal static unsafe void tidy(std.de* vec)
	{
		int first = *(int*)((nint)vec + 12);
		if (first != 0)
		{
			avi(vec, first, *(int*)((nint)vec + 16));
			avl((std.dm*)((nint)vec + 8), first, (uint)((*(int*)((nint)vec + 20) - first) / 504));
		}
		*(int*)((nint)vec + 12) = 0;
		*(int*)((nint)vec + 16) = 0;
		*(int*)((nint)vec + 20) = 0;
	}

	/// <summary>
	/// construct and assign for std.dm only return their first argument.
	/// </summary>
	internal static unsafe std.dm* construct(std.dm* allocator)
	{
		return allocator;
	}

	internal static unsafe std.dm* assign(std.dm* left, std.dm* right)
	{
		return left;
	}

	internal static unsafe std.bm* begin(std.cl* vec, std.bm* it)
	{
		azl(it, *(int*)((nint)vec + 12), (std._Container_base_aux*)vec);
		return it;
	}

	internal static unsafe std.bm* end(std.cl* vec, std.bm* it)
	{
		azl(it, *(int*)((nint)vec + 16), (std._Container_base_aux*)vec);
		return it;
	}

	/// <summary>
	/// Elements are 8 bytes: (last - first) &gt;&gt; 3, so 24 bytes give 3; empty(std.cl) relies on
	/// this.
	/// </summary>
	internal static unsafe uint size(std.cl* vec)
	{
		return (uint)(*(int*)((nint)vec + 16) - *(int*)((nint)vec + 12) >> 3);
	}
}
