/*
 * A placeholder native class whose AssignFrom entry point does nothing when called.
 */
using System.Runtime.CompilerServices;

namespace std
{
	[NativeCppClass]
	internal struct NativeStdHelper
	{
		[SpecialName]
		public unsafe static void AssignFrom(NativeStdHelper* param0, NativeStdHelper* _param1)
		{
		}
	}
}
