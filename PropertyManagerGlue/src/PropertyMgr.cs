/*
 * Holds two native pointers and a date-only flag, of which the constructor sets only the flag (to
 * false). GetFBxPropertyType turns a type name into an eFBxPropertyType value. Dispose follows the
 * usual pattern, calling an empty virtual overload.
 */
using System;
using System.Runtime.InteropServices;

public class PropertyMgr : IDisposable
{
    unsafe FBPxPropertyFilenameSupport* m_propSupport;
    unsafe FBPxPropertyManager* m_propManager;
    private bool m_isDateOnly;

    public unsafe PropertyMgr()
    {
        m_isDateOnly = false;
    }

    /// <summary>
    /// Uppercases the input and checks it against six names in turn. For example, "numeric" becomes
    /// "NUMERIC" and gives the Double kind. A name that matches none, such as "text", falls through
    /// to the Char kind, the same result as "STRING". A null typeStr throws on the first ToUpper
    /// call.
    /// </summary>
    unsafe eFBxPropertyType GetFBxPropertyType(string typeStr)
    {
        if (typeStr.ToUpper() == "STRING")
        {
            GC.KeepAlive(this);
            return eFBxPropertyType.kFBxPropertyType_Char;
        }
        if (typeStr.ToUpper() == "NUMERIC")
        {
            GC.KeepAlive(this);
            return eFBxPropertyType.kFBxPropertyType_Double;
        }
        if (typeStr.ToUpper() == "INT")
        {
            GC.KeepAlive(this);
            return eFBxPropertyType.kFBxPropertyType_Integer;
        }
        if (typeStr.ToUpper() == "BOOL")
        {
            GC.KeepAlive(this);
            return eFBxPropertyType.kFBxPropertyType_Bool;
        }
        if (typeStr.ToUpper() == "DATETIME")
        {
            GC.KeepAlive(this);
            return eFBxPropertyType.kFBxPropertyType_DateTime;
        }
        if (typeStr.ToUpper() == "IMAGE")
        {
            GC.KeepAlive(this);
            return eFBxPropertyType.kFBxPropertyType_Image;
        }
        return eFBxPropertyType.kFBxPropertyType_Char;
    }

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
