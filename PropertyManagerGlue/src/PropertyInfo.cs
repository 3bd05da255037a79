/*
 * Holds one property's set identifier plus its id, name, type and value strings, all fixed at
 * construction, and returns the four strings through getter methods. Dispose follows the usual
 * pattern, but the virtual overload it calls has an empty body.
 */
using System;
using System.Runtime.InteropServices;

public class PropertyInfo : IDisposable
{
    private Guid m_propSetId;
    private string m_propId;
    private string m_propName;
    private string m_propType;
    private string m_propValue;
    public unsafe PropertyInfo(Guid propSetId, string propId, string propName, string propType, string propValue)
    {
        m_propSetId = propSetId;
        m_propId = propId;
        m_propName = propName;
        m_propType = propType;
        m_propValue = propValue;
    }

    public unsafe string PropId()
    {
        return m_propId;
    }
    public unsafe string PropName()
    {
        return m_propName;
    }
    public unsafe string PropType()
    {
        return m_propType;
    }
    public unsafe string PropValue()
    {
        return m_propValue;
    }
    /// <summary>
    /// After calling the overload with true, this stops the runtime from running a finalizer for
    /// this instance.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }
}
