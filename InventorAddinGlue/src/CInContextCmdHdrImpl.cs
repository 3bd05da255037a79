/*
 * Drives the in-context Vault command. The constructor builds an InContextCommand from the
 * DataCollectionMgrImpl instance, ExecuteVaultCmd runs it and shows its dialog once, and
 * DialogClosed removes the entry for the current vault document from CDataMappingContextMapper.
 * Errors during execution are shown through Library.ShowError instead of being passed to native
 * code. The save and restore entry points report failure without doing any work.
 */
using System;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.InCAD.API;

public class CInContextCmdHdrImpl : InContextEventListener, IDisposable
{
    private InContextCommand m_inContextCmd;

    private static int UNREPORTED_VERSION_ID = -1;

    /// <summary>
    /// True if either lep or leo returns true for the file's node.
    /// CDataCardCmdHdrImpl.SupportCrossHighlighting applies the same pair to Module1.heu.
    /// </summary>
    private unsafe bool IsSupportedType(VaultFileSystem.File* pFile)
    {
        bool returnValue;

        if(Module1.lep(Module1.kuo((VaultFileSystem.Node*) pFile)) || Module1.leo(Module1.kuo((VaultFileSystem.Node*) pFile)))
        {
            returnValue = true;
        }
        else
        {
            returnValue = false;
        }

        GC.KeepAlive(this);
        return returnValue;
    }

#region Documented public method
#pragma warning disable CS1591

    public CInContextCmdHdrImpl()
    {
        m_inContextCmd = new InContextCommand(Vault.DataCollectionMgrImpl.Instance());

        GC.KeepAlive(this);
    }

#pragma warning restore CS1591

#endregion

#region Documented private standard method
#pragma warning disable CS1591

    /// <summary>
    /// Leaves the field null, so ExecuteVaultCmd must not be called after Dispose.
    /// </summary>
    private void ReleaseCommand()
    {
        IDisposable disposable;

        disposable = m_inContextCmd as IDisposable;

        if (disposable != null)
        {
            disposable.Dispose();
        }

        m_inContextCmd = null;
    }

#pragma warning restore CS1591

#endregion

#region Method
#pragma warning disable 1591

    public int ExecuteVaultCmd()
    {
        try
        {
            // A non-null Form means the dialog already exists, so a repeated call does nothing and
            // still returns 0.
            if (m_inContextCmd.Form == null)
            {
                m_inContextCmd.Execute(this);

                ManagedUtil.WinFormUtil.SetModelessDialogParent(null, m_inContextCmd.Form);

                m_inContextCmd.ShowDialog();

                Module1.keo();
            }
        }
        catch (Exception error)
        {
            // Exceptions stop here: they are shown with an empty extra message, and the method
            // returns 0 just as on success.
            Library.ShowError(error, String.Empty);
        }

        GC.KeepAlive(this);
        return 0;
    }

#pragma warning restore 1591

#endregion

#region Method
#pragma warning disable CS1591

    /// <summary>
    /// Returns the fixed failure code without reading or writing any argument.
    /// </summary>
    public unsafe int SaveVaultCmdInfo(int* iTagNo, NativeStringBuffer** pTagNames, CStringList* strVaultInfoLst)
    {
        return unchecked((int) 2147500037L);//E_FAIL
    }
#pragma warning restore CS1591

#endregion


#region Method
#pragma warning disable CS1591

    /// <summary>
    /// Returns the same fixed failure as SaveVaultCmdInfo; nothing is restored.
    /// </summary>
    public unsafe int RestoreVaultCmdInfo(CStringList* strVaultInfoLst, NativeStringBuffer* strVersion)
    {
        return unchecked((int) 2147500037L);//E_FAIL
    }

#pragma warning restore CS1591

#endregion

#region Documented method
#pragma warning disable CS1591

    public unsafe virtual void DialogClosed()
    {
        VaultFileSystem.VaultDocument* pVaultDoc = Module1.ktw();
        byte removeImplReturnValue;
        CFrameWorkContext* mfcContext = Module1.hfa;

        // lfb runs only when a framework context is present.
        if (mfcContext != null)
        {
            Module1.lfb(mfcContext);
        }

        // The byte is 1 when removing this document's entry leaves the map empty. For example,
        // removing the only entry leaves 0, so kep receives true.
        removeImplReturnValue = (byte) (CDataMappingContextMapper.GetInstance().RemoveImplForContext(pVaultDoc) == 0 ? 1 : 0);

        Module1.kep(removeImplReturnValue != 0);
        GC.KeepAlive(this);

    }
#pragma warning restore CS1591

#endregion

#region Method
#pragma warning disable CS1591

    public InContextCommand GetCommand()
    {
        return m_inContextCmd;
    }

#pragma warning restore CS1591

#endregion

#region Method
#pragma warning disable CS1591

    public bool IsRevisionAware()
    {
        return true;
    }

#pragma warning restore CS1591

#endregion

#region Documented protected standard method
#pragma warning disable CS1591

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            ReleaseCommand();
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
