/*
 * Holds the single, lazily created map from native pointer values to in-context command handlers.
 * It mirrors CDataCardContextMapper, but for CInContextCmdHdrImpl.
 * CInContextCmdHdrImpl.DialogClosed removes its entry here and treats a remaining count of zero as
 * the last handler gone. Dispose clears the map but does not dispose the handlers it held.
 */
using System;
using System.Collections.Generic;

public class CDataMappingContextMapper : IDisposable
{
#region Documented private field
#pragma warning disable 1591

    /// <summary>
    /// Kept after Dispose, so later GetInstance calls return the released instance.
    /// </summary>
    private static CDataMappingContextMapper m_instance;

#pragma warning restore 1591

#endregion

#region Documented private field
#pragma warning disable CS1591

    /// <summary>
    /// Holds at most one handler per pointer value; ReleaseMap sets it to null.
    /// </summary>
    private Dictionary<IntPtr, CInContextCmdHdrImpl> m_mapDocPtrToImpl;

#pragma warning restore CS1591

#endregion

#region Documented constructor
#pragma warning disable CS1591

    public CDataMappingContextMapper()
    {
        m_mapDocPtrToImpl = new  Dictionary<IntPtr, CInContextCmdHdrImpl>();
    }

#pragma warning restore CS1591

#endregion

#region Documented private standard method
#pragma warning disable CS1591

    private void ReleaseMap()
    {
        Dictionary<IntPtr, CInContextCmdHdrImpl> mDocPtrToImpl = m_mapDocPtrToImpl;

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
    public static CDataMappingContextMapper GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new CDataMappingContextMapper();
        }

        return m_instance;
    }

#pragma warning restore 1591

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
