// RibbonItemInvokedHandler and Module1.CopyNative8/ReleaseNative8 stand in for the native side of the ribbon helper
// (a native callback, 8-byte copy and release); QATStateMgr and the command handler get their missing members.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.Windows;

/// <summary>
/// The native callback a ribbon button runs: a pointer to a function that takes the button's
/// command parameter (unused here) and returns nothing.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
[NativeCppClass]
internal struct RibbonItemInvokedHandler
{
	private IntPtr m_callback;

	public RibbonItemInvokedHandler(IntPtr callback)
	{
		m_callback = callback;
	}

	[SpecialName]
	public static unsafe void Invoke(RibbonItemInvokedHandler* handler)
	{
		Marshal.GetDelegateForFunctionPointer<Action>(handler->m_callback)();
	}
}

internal partial class QATStateMgr {
	/// <summary> Visibility of the quick-access buttons the user changed in this session, by button id. </summary>
	private readonly Dictionary<string, bool> m_visibility = new Dictionary<string, bool>();

	/// <summary> A button whose visibility was not changed in this session counts as visible. </summary>
	public bool WasVisible(RibbonButton item)
	{
		bool visible;
		return !m_visibility.TryGetValue(item.Id ?? string.Empty, out visible) || visible;
	}

	private void SaveVisibilityForCurrentSession(RibbonButton item)
	{
		m_visibility[item.Id ?? string.Empty] = item.IsVisible;
	}
}

namespace AIRLookHelper
{
	internal partial class RibbonButtonCommandHandler
	{
		/// <summary> Runs the button's native handler. </summary>
		public unsafe void Execute(object parameter)
		{
			RibbonItemInvokedHandler.Invoke(m_handler);
		}
	}
}

/// <summary> The module's native helpers that the glue's copy and release functions call. </summary>
internal static unsafe partial class Module1
{
	/// <summary> Copies an 8-byte native value. </summary>
	internal static void CopyNative8(std.NativeCopyable8* target, std.NativeCopyable8* source)
	{
		*target = *source;
	}

	/// <summary> Releases an 8-byte native handle: it no longer points anywhere. </summary>
	internal static void ReleaseNative8(ATL.NativeHandle8* handle)
	{
		*handle = default(ATL.NativeHandle8);
	}
}
