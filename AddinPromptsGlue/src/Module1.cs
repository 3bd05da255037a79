/*
 * Bridges native callers to managed dialogs and Vault login services. Each native dialog object
 * points to an 8-byte impl block whose first eight bytes hold a GCHandle to a managed
 * RestrictionsDialog. The calls must run in order: CxOptionDlg_InstanceImpl allocates the handle,
 * CxOptionDlg_SetImpl stores the form in it, CxOptionDlg_Value reads the form back for every
 * setter and display call, and CxOptionDlg_ReleaseImpl frees the handle before the destroy helpers
 * delete the block. The setters translate native enum values and native ATL strings into the
 * form's own types. Two parallel sets of these functions serve the FrameworkPromptDialog and
 * Wrapper dialog types, and the remaining helpers query the shared LoginManager instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

internal partial class Module1 {
	/// <summary>
	/// Paired with CSimpleString_GetString in std_allocator_value_to_string, which reads the length
	/// and the buffer pointer to build a managed copy of the string.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CSimpleString_GetLength(ATL.CSimpleString* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* CSimpleString_GetString(ATL.CSimpleString* p0);

	/// <summary>
	/// Called with the block pointer and its size; both destroy helpers pass 8, the size of the
	/// impl block that holds the GCHandle.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0, ulong p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Connectivity.Web.Services.Unmanaged.KnowledgeVaultContext* GetKnowledgeVaultContext();

	/// <summary>
	/// Reads the enum through an int pointer, so only its 32-bit value matters. For example, 3
	/// yields "Name" and 8 yields "Thumbnail"; any value outside 0–8 yields String.Empty.
	/// </summary>
	internal static unsafe string GetVDFPropertyDefSystemName(VaultSelectEntitySettings.GridColumnEnum* columnEnum) {
		switch (*(int*)columnEnum) {
			case 0:
				return "EntityIcon";
			case 1:
				return "File!VaultStatus";
			case 2:
				return "CategoryGlyph";
			case 3:
				return "Name";
			case 4:
				return "CheckInDate";
			case 5:
				return "Comment";
			case 6:
				return "Revision";
			case 7:
				return "State";
			case 8:
				return "Thumbnail";
			default:
				return String.Empty;
		} // end of switch
	}

	/// <summary>
	/// A null entity or a null EntityClass gives null, as does any class id other than "FLDR"
	/// (compared ignoring case). The cast itself throws InvalidCastException if a FLDR entity is
	/// not a Folder instance.
	/// </summary>
	internal static Folder GetVDFFolder(IEntity entity) {
		if (entity != null
				&& entity.EntityClass != null
				&& String.Compare(entity.EntityClass.Id, "FLDR", StringComparison.OrdinalIgnoreCase) == 0
				) {
			return (Folder)entity;
		}
		return null;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool MonikerIsOleTripplet(string moniker, ref string propertySetId, ref string propertyId, ref string dataType) {
		OleTripplet.OleTrippletData triplet = null;
		// The outputs are cleared first, so a false return always leaves all three of them null.
		propertySetId = null;
		propertyId = null;
		dataType = null;
		// A parse exception is swallowed and treated the same as a null result, so the caller sees
		// false instead of an exception.
		try {
			triplet = OleTripplet.OleTrippletData.MonikerToOleTripplet(moniker);
		} catch (Exception) {
		}
		if (triplet == null) {
			return false;
		}
		propertySetId = triplet.PropertySetId;
		propertyId = triplet.PropertyId;
		dataType = triplet.DataType;
		return true;
	}

	/// <summary>
	/// The native length is an int widened to ulong, so a negative length such as -1 becomes
	/// 18446744073709551615 and is rejected by this check. new string(char*, int, int) copies the
	/// characters, so the result does not depend on the native buffer after the call.
	/// </summary>
	internal static unsafe string std_allocator_value_to_string(ATL.CString* _from_obj) {
		ulong length = (ulong)CSimpleString_GetLength((ATL.CSimpleString*)_from_obj);
		char* chars = CSimpleString_GetString((ATL.CSimpleString*)_from_obj);
		if (length > 2147483647uL) {
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}
		return new string(chars, 0, (int)length);
	}

	/// <summary>
	/// On the first call, gfirst_time is true, so the first branch is skipped; the prompts are
	/// registered before Instance() is fetched, and the flag is then cleared. Every later call only
	/// fetches Instance() and never registers again.
	/// </summary>
	internal static PrefPrMgr GetPromptManagerInstance() {
		PrefPrMgr manager = null;
		if (!gfirst_time) {
			manager = PrefPrMgr.Instance();
		}
		if (gfirst_time) {
			PrefPrMgr.RegisterPrompts();
			manager = PrefPrMgr.Instance();
			gfirst_time = false;
		}
		return manager;
	}

	internal static void register_prompts_public() {
		PrefPrMgr.RegisterPrompts();
	}

	internal static void unregister_prompts_public() {
		PrefPrMgr.UnRegisterPrompts();
	}

	internal static void OnApplicationSignIn() {
		Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance.OnApplicationSignIn();
	}

	internal static void OnApplicationSignOut() {
		Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance.OnApplicationSignOut();
	}

	/// <summary>
	/// Stores the flag in a static field, so it holds for every later caller in the process and not
	/// only for one dialog.
	/// </summary>
	internal static void SetSupportMultiYesNo([MarshalAs(UnmanagedType.U1)] bool bSupportMultiYesNo) {
		gbSupportMultiYesNo = bSupportMultiYesNo;
	}

	/// <summary>
	/// Tears down the dialog by treating its storage as the impl pointer slot and passing it to
	/// std_allocator_Destroy. That helper frees the GCHandle and then deletes the 8-byte block.
	/// </summary>
	internal static unsafe void CxOptionDlg_CxOptionDlg(FrameworkPromptDialog.RestrictionsDialog* e) {
		std_allocator_Destroy((std.RestrictionsDialogImplPtr*)e);
	}

	/// <summary>
	/// e points to the impl pointer, and dereferencing it gives the impl, whose first eight bytes
	/// hold the GCHandle. TopMost is set before ShowDialog so that the modal form opens above other
	/// windows.
	/// </summary>
	internal static unsafe FrameworkPromptDialog.DialogResult CxOptionDlg_DisplayModal(FrameworkPromptDialog.RestrictionsDialog* e) {
		((System.Windows.Forms.Form)CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e))).TopMost = true;
		System.Windows.Forms.DialogResult result = CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).ShowDialog();
		if (result == System.Windows.Forms.DialogResult.Abort) {
			return FrameworkPromptDialog.DialogResult.Abort;
		}
		if (result == System.Windows.Forms.DialogResult.Cancel) {
			return FrameworkPromptDialog.DialogResult.Cancel;
		}
		if (result == System.Windows.Forms.DialogResult.Ignore) {
			return FrameworkPromptDialog.DialogResult.Ignore;
		}
		if (result == System.Windows.Forms.DialogResult.No) {
			return FrameworkPromptDialog.DialogResult.No;
		}
		if (result == System.Windows.Forms.DialogResult.None) {
			return FrameworkPromptDialog.DialogResult.None;
		}
		if (result == System.Windows.Forms.DialogResult.OK) {
			return FrameworkPromptDialog.DialogResult.OK;
		}
		if (result == System.Windows.Forms.DialogResult.Retry) {
			return FrameworkPromptDialog.DialogResult.Retry;
		}
		// Yes maps to Yes. Any result not matched above falls back to Cancel, so the native side
		// never receives a value outside its own enum.
		FrameworkPromptDialog.DialogResult mapped;
		if (result != System.Windows.Forms.DialogResult.Yes) {
			mapped = FrameworkPromptDialog.DialogResult.Cancel;
		} else {
			mapped = FrameworkPromptDialog.DialogResult.Yes;
		}
		return mapped;
	}

	/// <summary>
	/// All four native strings are converted to managed copies before the call, in argument order:
	/// title, info, question, list.
	/// </summary>
	internal static unsafe void CxOptionDlg_SetMessagesExplicit(FrameworkPromptDialog.RestrictionsDialog* e, ATL.CString* titleText, ATL.CString* infoText, ATL.CString* questionText, ATL.CString* listText) {
		CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).SetMessagesExplicit(std_allocator_value_to_string(titleText), std_allocator_value_to_string(infoText), std_allocator_value_to_string(questionText), std_allocator_value_to_string(listText));
	}

	/// <summary>
	/// Uses the same impl dereference as the other setters, so it requires SetImpl to have stored
	/// the form; otherwise Value returns null.
	/// </summary>
	internal static unsafe void CxOptionDlg_SetItemsDisplay(FrameworkPromptDialog.RestrictionsDialog* e, [MarshalAs(UnmanagedType.U1)] bool A_0) {
		CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).ItemsDisplay = A_0;
	}

	/// <summary>
	/// A configuration matching none of the four branches leaves Buttons as it was.
	/// </summary>
	internal static unsafe void CxOptionDlg_SetButtons(FrameworkPromptDialog.RestrictionsDialog* e, FrameworkPromptDialog.ButtonConfiguration A_0) {
		if (A_0 == FrameworkPromptDialog.ButtonConfiguration.OKCancel) {
			CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).Buttons = Connectivity.Explorer.Framework.RestrictionsDialog.ButtonConfiguration.OKCancel;
		} else if (A_0 == FrameworkPromptDialog.ButtonConfiguration.YesNo) {
			CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).Buttons = Connectivity.Explorer.Framework.RestrictionsDialog.ButtonConfiguration.YesNo;
		} else if (A_0 == FrameworkPromptDialog.ButtonConfiguration.YesNoCancel) {
			CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).Buttons = Connectivity.Explorer.Framework.RestrictionsDialog.ButtonConfiguration.YesNoCancel;
		} else if (A_0 == FrameworkPromptDialog.ButtonConfiguration.OK) {
			CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).Buttons = Connectivity.Explorer.Framework.RestrictionsDialog.ButtonConfiguration.OK;
		}
	}

	/// <summary>
	/// InformationDialog maps to the Question type. Any other value leaves Type unchanged.
	/// </summary>
	internal static unsafe void CxOptionDlg_SetType(FrameworkPromptDialog.RestrictionsDialog* e, FrameworkPromptDialog.DialogType A_0) {
		if (A_0 == FrameworkPromptDialog.DialogType.WarningDialog) {
			CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).Type = Connectivity.Explorer.Framework.RestrictionsDialog.DialogType.Warning;
		} else if (A_0 == FrameworkPromptDialog.DialogType.ErrorDialog) {
			CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).Type = Connectivity.Explorer.Framework.RestrictionsDialog.DialogType.Error;
		} else if (A_0 == FrameworkPromptDialog.DialogType.InformationDialog) {
			CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).Type = Connectivity.Explorer.Framework.RestrictionsDialog.DialogType.Question;
		}
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe Connectivity.Explorer.Framework.RestrictionsDialog CxOptionDlg_Value(RestrictionsDialogRoot* e) {
		System.IntPtr pointer = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
		return (Connectivity.Explorer.Framework.RestrictionsDialog)handle.Target;
	}

	/// <summary>
	/// Replaces the target of the handle that InstanceImpl already allocated, so InstanceImpl must
	/// run first. Setting Target on this struct copy works because the copy refers to the same
	/// handle-table entry.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough()]
	internal static unsafe RestrictionsDialogRoot* CxOptionDlg_SetImpl(RestrictionsDialogRoot* e, Connectivity.Explorer.Framework.RestrictionsDialog t) {
		System.IntPtr pointer = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
		handle.Target = t;
		return e;
	}

	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecurityCritical]
	internal static unsafe void CxOptionDlg_ReleaseImpl(RestrictionsDialogRoot* e) {
		System.IntPtr pointer = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
		handle.Free();
		*(long*)e = 0L;
	}

	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough()]
	internal static unsafe RestrictionsDialogRoot* CxOptionDlg_InstanceImpl(RestrictionsDialogRoot* e) {
		// Allocates a normal handle with a null target and writes its pointer value into the
		// impl's first eight bytes. SetImpl can then fill in the target without reallocating.
		System.IntPtr pointer = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
		*(long*)e = (long)pointer.ToPointer();
		return e;
	}

	/// <summary>
	/// A null impl pointer is skipped, so destroying a dialog that never received an impl does
	/// nothing. Otherwise the handle is released before the 8-byte block is deleted.
	/// </summary>
	internal static unsafe void std_allocator_Destroy(std.RestrictionsDialogImplPtr* e) {
		FrameworkPromptDialog.RestrictionsDialog.Impl* impl = (FrameworkPromptDialog.RestrictionsDialog.Impl*)(*(long*)e);
		if (impl != null) {
			CxOptionDlg_ReleaseImpl((RestrictionsDialogRoot*)impl);
			delete((void*)impl, 8uL);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool isVaultConnected() {
		Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection connection =
				Autodesk.Vault.OfficeAddinCommon.LoginManager.Instance.Connection;
		logLoginStatus();
		return connection.IsConnected;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool isCurrentVaultBase() {
		logLoginStatus();
		return Autodesk.Vault.OfficeAddinCommon.LoginManager.Instance.IsBaseVaultServer();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool isCurrentVaultWGS() {
		logLoginStatus();
		return Autodesk.Vault.OfficeAddinCommon.LoginManager.Instance.IsWorkgroupServer();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldAppplicationAttemptLogin() {
		// Preferences are loaded before Get so that the stored setting is read. AutoLogin under
		// the Login section defaults to false when it is absent.
		Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Load();
		return Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Get("Login", "AutoLogin", false);
	}

	/// <summary>
	/// The sign-in notification runs first. The native context pointer is then paired with the
	/// LoginManager's current connection through KnowledgeVaultContext_Set.
	/// </summary>
	internal static unsafe void SetKnowlegeVault() {
		OnApplicationSignIn();
		System.IntPtr contextPointer;
		Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection connection;
		Connectivity.Web.Services.Unmanaged.KnowledgeVaultContext* context = GetKnowledgeVaultContext();
		connection = Autodesk.Vault.OfficeAddinCommon.LoginManager.Instance.Connection;
		contextPointer = new System.IntPtr((void*)context);
		Connectivity.Common.SharedLib.MarshalUtilities.KnowledgeVaultContext_Set(contextPointer, connection);
	}

	/// <summary>
	/// Returns true only when the option dialog closes with OK. Cancel or any other result gives
	/// false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CGetCheckOutHelper_Query(COptionDialog* e, [MarshalAs(UnmanagedType.U1)] bool bSupportPublishDWF, [MarshalAs(UnmanagedType.U1)] bool bSupportDepedency, [MarshalAs(UnmanagedType.U1)] bool bSupportDeleteLocalCopy) {
		return System.Windows.Forms.DialogResult.OK == CWrappedOptionDlg.ShowDialog(bSupportPublishDWF, bSupportDepedency, bSupportDeleteLocalCopy);
	}

	/// <summary>
	/// This is the Wrapper counterpart of the FrameworkPromptDialog teardown. It releases the
	/// handle and deletes the impl block through CxOptionDlg_Release.
	/// </summary>
	internal static unsafe void CxOptionDlg_CxOptionDlg(Wrapper.RestrictionsDialog* e) {
		CxOptionDlg_Release((std.WrapperRestrictionsDialogImplPtr*)e);
	}

	/// <summary>
	/// Uses the same impl dereference and result mapping as the FrameworkPromptDialog version,
	/// translated into Wrapper.DialogResult values, with Cancel as the fallback.
	/// </summary>
	internal static unsafe Wrapper.DialogResult CxOptionDlg_DisplayModal(Wrapper.RestrictionsDialog* e) {
		((System.Windows.Forms.Form)CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e))).TopMost = true;
		System.Windows.Forms.DialogResult result = CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).ShowDialog();
		if (result == System.Windows.Forms.DialogResult.Abort) {
			return Wrapper.DialogResult.Abort;
		}
		if (result == System.Windows.Forms.DialogResult.Cancel) {
			return Wrapper.DialogResult.Cancel;
		}
		if (result == System.Windows.Forms.DialogResult.Ignore) {
			return Wrapper.DialogResult.Ignore;
		}
		if (result == System.Windows.Forms.DialogResult.No) {
			return Wrapper.DialogResult.No;
		}
		if (result == System.Windows.Forms.DialogResult.None) {
			return Wrapper.DialogResult.None;
		}
		if (result == System.Windows.Forms.DialogResult.OK) {
			return Wrapper.DialogResult.OK;
		}
		if (result == System.Windows.Forms.DialogResult.Retry) {
			return Wrapper.DialogResult.Retry;
		}
		Wrapper.DialogResult mapped;
		if (result != System.Windows.Forms.DialogResult.Yes) {
			mapped = Wrapper.DialogResult.Cancel;
		} else {
			mapped = Wrapper.DialogResult.Yes;
		}
		return mapped;
	}

	/// <summary>
	/// Each native string is copied into a managed string before the form receives it, in the same
	/// order as the FrameworkPromptDialog version.
	/// </summary>
	internal static unsafe void CxOptionDlg_SetMessagesExplicit(Wrapper.RestrictionsDialog* e, ATL.CString* titleText, ATL.CString* infoText, ATL.CString* questionText, ATL.CString* listText) {
		CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).SetMessagesExplicit(std_allocator_value_to_string(titleText), std_allocator_value_to_string(infoText), std_allocator_value_to_string(questionText), std_allocator_value_to_string(listText));
	}

	/// <summary>
	/// Only the Wrapper dialog exposes ShowDetails. The value is written straight onto the managed
	/// form.
	/// </summary>
	internal static unsafe void CxOptionDlg_SetShowDetails(Wrapper.RestrictionsDialog* e, [MarshalAs(UnmanagedType.U1)] bool A_0) {
		CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).ShowDetails = A_0;
	}

	/// <summary>
	/// Unmatched configurations leave Buttons unchanged, as in the FrameworkPromptDialog version.
	/// </summary>
	internal static unsafe void CxOptionDlg_SetButtons(Wrapper.RestrictionsDialog* e, Wrapper.ButtonConfiguration A_0) {
		if (A_0 == Wrapper.ButtonConfiguration.OKCancel) {
			CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).Buttons = Connectivity.Explorer.Framework.RestrictionsDialog.ButtonConfiguration.OKCancel;
		} else if (A_0 == Wrapper.ButtonConfiguration.YesNo) {
			CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).Buttons = Connectivity.Explorer.Framework.RestrictionsDialog.ButtonConfiguration.YesNo;
		} else if (A_0 == Wrapper.ButtonConfiguration.YesNoCancel) {
			CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).Buttons = Connectivity.Explorer.Framework.RestrictionsDialog.ButtonConfiguration.YesNoCancel;
		} else if (A_0 == Wrapper.ButtonConfiguration.OK) {
			CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).Buttons = Connectivity.Explorer.Framework.RestrictionsDialog.ButtonConfiguration.OK;
		}
	}

	/// <summary>
	/// InformationDialog again maps to Question, and any value not listed leaves Type unchanged.
	/// </summary>
	internal static unsafe void CxOptionDlg_SetType(Wrapper.RestrictionsDialog* e, Wrapper.DialogType A_0) {
		if (A_0 == Wrapper.DialogType.WarningDialog) {
			CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).Type = Connectivity.Explorer.Framework.RestrictionsDialog.DialogType.Warning;
		} else if (A_0 == Wrapper.DialogType.ErrorDialog) {
			CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).Type = Connectivity.Explorer.Framework.RestrictionsDialog.DialogType.Error;
		} else if (A_0 == Wrapper.DialogType.InformationDialog) {
			CxOptionDlg_Value((RestrictionsDialogRoot*)(*(long*)e)).Type = Connectivity.Explorer.Framework.RestrictionsDialog.DialogType.Question;
		}
	}

	/// <summary>
	/// This matches std_allocator_Destroy: a null impl is ignored, and otherwise the handle is
	/// freed and zeroed before the 8-byte block is deleted.
	/// </summary>
	internal static unsafe void CxOptionDlg_Release(std.WrapperRestrictionsDialogImplPtr* e) {
		Wrapper.RestrictionsDialog.Impl* impl = (Wrapper.RestrictionsDialog.Impl*)(*(long*)e);
		if (impl != null) {
			CxOptionDlg_ReleaseImpl((RestrictionsDialogRoot*)impl);
			delete((void*)impl, 8uL);
		}
	}
}
