/*
 * Fixed 16-byte value type laid out for a native object; Destroy passes a pointer to it to native
 * code for teardown.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
unsafe struct AcPlDSDData
{
    private long m_data;

    [SpecialName]
    public static void Destroy(AcPlDSDData* data)
    {
        NativeMethods.DestroyDSDData(data);
    }
}
