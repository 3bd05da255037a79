/*
 * An 8-byte opaque native block whose static Destroy passes the given pointer unchanged to
 * Module1.bsu.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeHandle8
{
	private long _unused;

	[SpecialName]
	public unsafe static void Destroy(NativeHandle8* param0)
	{
		Module1.bsu(param0);
	}
}
