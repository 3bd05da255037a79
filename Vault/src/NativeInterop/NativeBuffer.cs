/*
 * A 24-byte value type laid out for a native buffer; copy construction and destruction are
 * delegated to native routines.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NativeInterop
{
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	unsafe struct NativeBuffer
	{
		private long m_data;

		[SpecialName]
		public static void CopyConstruct(NativeBuffer* target, NativeBuffer* source)
		{
			// The copy happens only into a non-null target.
			if (target != null)
			{
				NativeMethods.CopyNativeBuffer(target, source);
			}
		}

		[SpecialName]
		public static void Destroy(NativeBuffer* buffer)
		{
			NativeMethods.DestroyNativeBuffer(buffer);
		}
	}
}
