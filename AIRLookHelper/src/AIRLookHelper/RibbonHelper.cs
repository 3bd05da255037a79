/*
 * Keeps each button registered with the single QATStateMgr in step with a stored visibility:
 * registration applies WasVisible, and later IsVisible changes are saved only when they differ
 * from it. Alongside sit an always-enabled command wrapper over a native handler pointer and
 * fixed-size native layouts with copy and release helpers.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.Windows;

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct RibbonIdToMacroCmdHandler
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct VaultRibbonCustomHelpHandler
{
	private long _value;
}

internal partial class QATStateMgr {
	private static QATStateMgr s_qatStateMgr;

	public static QATStateMgr Instance()
	{
		if (s_qatStateMgr == null)
		{
			s_qatStateMgr = new QATStateMgr();
		}
		return s_qatStateMgr;
	}

	public void RegisterWithQATItem(RibbonButton item)
	{
		// Visibility is set before the handler is attached, so this assignment never reaches
		// OnQATPropertyChanged and triggers no save.
		item.IsVisible = WasVisible(item);
		item.PropertyChanged += OnQATPropertyChanged;
	}

	private QATStateMgr()
	{
	}

	private void OnQATPropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		// Saving only on a difference means that setting a button back to the value WasVisible
		// reports writes nothing.
		if (e.PropertyName.CompareTo("IsVisible") == 0 && sender is RibbonButton qatted && qatted.IsVisible != WasVisible(qatted))
		{
			SaveVisibilityForCurrentSession(qatted);
		}
	}
}

namespace AIRLookHelper
{
	internal partial class RibbonButtonCommandHandler : System.Windows.Input.ICommand
	{
		private unsafe RibbonItemInvokedHandler* m_handler;

		public unsafe RibbonButtonCommandHandler(RibbonItemInvokedHandler* handler)
		{
			m_handler = handler;
		}

		/// <summary>
		/// Both accessors discard the handler, so subscribers are never kept or called.
		/// </summary>
		public event EventHandler CanExecuteChanged
		{
			add
			{
			}
			remove
			{
			}
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}
	}
}
namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct NativeCopyable8
	{
		private long _value;

		[SpecialName]
		public static unsafe void CopyFrom(NativeCopyable8* target, NativeCopyable8* source)
		{
			if (target != null)
			{
				Module1.CopyNative8(target, source);
			}
		}
	}
}
namespace ATL
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct NativeHandle8
	{
		private long _value;

		[SpecialName]
		public static unsafe void Release(NativeHandle8* handle)
		{
			Module1.ReleaseNative8(handle);
		}
	}
}
