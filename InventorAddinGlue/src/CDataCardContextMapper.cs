/*
 * Keeps one process-wide map from native pointer values to data card handlers, created lazily on
 * the first GetInstance call. When a handler's dialog closes, it calls RemoveImplForIntPtr and
 * uses the returned count to learn whether any handlers remain. Dispose empties the map without
 * disposing the handlers it held.
 */
using System;
using System.Collections.Generic;

public class CDataCardContextMapper : IDisposable
{
#region Documented private field
#pragma warning disable 1591

    /// <summary>
    /// Set on the first GetInstance call and never reset, so after Dispose GetInstance still
    /// returns this same released instance.
    /// </summary>
    private static CDataCardContextMapper m_instance;

#pragma warning restore 1591

#endregion

#region Documented private field
#pragma warning disable CS1591

    /// <summary>
    /// Keyed by a native pointer value such as a command's CadIdentifier; because dictionary keys
    /// are unique, each key has at most one handler.
    /// </summary>
    private Dictionary<IntPtr, CDataCardCmdHdrImpl> m_mapDocPtrToImpl;

#pragma warning restore CS1591

#endregion

#region Documented constructor
#pragma warning disable CS1591

    public CDataCardContextMapper()
    {
        m_mapDocPtrToImpl = new  Dictionary<IntPtr, CDataCardCmdHdrImpl>();
    }

#pragma warning restore CS1591

#endregion

#region Documented private standard method
#pragma warning disable CS1591

    private void ReleaseMap()
    {
        Dictionary<IntPtr, CDataCardCmdHdrImpl> mDocPtrToImpl = m_mapDocPtrToImpl;

        if (mDocPtrToImpl != null)
        {
            mDocPtrToImpl.Clear();

            IDisposable disposable = m_mapDocPtrToImpl as IDisposable;

            if (disposable != null)
            {
                disposable.Dispose();
            }

            m_mapDocPtrToImpl = null;
        }
    }

#pragma warning restore CS1591

#endregion

#region Method
#pragma warning disable 1591

    /// <summary>
    /// Returns an instance of the class.
    /// </summary>
    public static CDataCardContextMapper GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new CDataCardContextMapper();
        }

        return m_instance;
    }

#pragma warning restore 1591

#endregion

#region Method
#pragma warning disable CS1591

    /// <summary>
    /// Removing an absent key is not an error and leaves the count unchanged. Callers read 0 as the
    /// last handler gone; for example, removing the only entry returns 0.
    /// </summary>
    public int RemoveImplForIntPtr(IntPtr intPtr)
    {
        m_mapDocPtrToImpl.Remove(intPtr);

        int returnValue = m_mapDocPtrToImpl.Count;

        GC.KeepAlive(this);
        return returnValue;
    }
#pragma warning restore CS1591

#endregion

#region Documented protected standard method
#pragma warning disable CS1591

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            ReleaseMap();
        }
    }

#pragma warning restore CS1591

#endregion

#region Documented standard method
#pragma warning disable CS1591

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
#pragma warning restore CS1591

#endregion
}
