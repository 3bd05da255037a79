/*
 * Exposes five product-description strings through getter methods and implements the standard
 * dispose pattern; three 8-byte opaque structs are declared alongside for native interop.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Each of the three structs is an opaque 8-byte block: sequential layout around one private long,
/// so managed code can pass it by value without reading its contents.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct UpiApiObject
{
    private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ProductInfomation
{
    private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeBlock
{
    private long _value;
}

public class UPIUtil : IDisposable
{
    private string m_productLine;
    private string m_release;
    private string m_masterId;
    private string m_buildId;
    private string m_provider;

    public UPIUtil()
    {
    }

    public string getProductLine()
    {
        return m_productLine;
    }

    public string getRelease()
    {
        return m_release;
    }

    public string getmasterId()
    {
        return m_masterId;
    }

    public string getbuildId()
    {
        return m_buildId;
    }

    public string getProvider()
    {
        return m_provider;
    }

    /// <summary>
    /// The disposing flag is marshalled as a one-byte value; this body releases nothing.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        // KeepAlive keeps the object reachable until finalization has been suppressed.
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
