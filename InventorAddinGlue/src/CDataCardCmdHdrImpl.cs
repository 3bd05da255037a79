/*
 * Bridges native callers to a managed DataCardCommand. Execute turns a native array of physical
 * file records into DataCardItem objects, runs the command with this instance as its listener and
 * shows the dialog; RepopulateDialog and DisplaySummaryCard then reuse the same command. Handlers
 * are kept in the CDataCardContextMapper singleton. Closing the dialog or removing a vault
 * document drops the entry and tells Module1 whether the map is now empty. The Refresh methods
 * look up the handler for the current vault document, compare each item's version with the latest
 * physical file and push the replacements into that handler's dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Connectivity.Common.SharedLib;
using Connectivity.InCAD.API;
using Connectivity.InCAD.ViewModel.Currency;
using Connectivity.Services.Document;
using NativeLayouts;

public partial class CDataCardCmdHdrImpl : DataCardEventListener, IDisposable
{
#region Documented private field
#pragma warning disable CS1591

    /// <summary>
    /// None of these methods assign it. Execute, RepopulateDialog, DisplaySummaryCard and
    /// DialogClosed use it without a null check, so it must be set before they run. It is null
    /// again after Dispose.
    /// </summary>
    private DataCardCommand m_dataCardCmd;

#pragma warning restore CS1591

#endregion

#region Documented private standard method
#pragma warning disable CS1591

    /// <summary>
    /// Disposes the command only if it implements IDisposable, then drops the reference. A second
    /// call is harmless because the cast then sees null.
    /// </summary>
    private void ReleaseCommand()
    {
        IDisposable disposable = m_dataCardCmd as IDisposable;

        if (disposable != null)
        {
            disposable.Dispose();
        }

        m_dataCardCmd = null;
    }

#pragma warning restore CS1591

#endregion

#region Method
#pragma warning disable CS1591

    /// <summary>
    /// Failures go to MarshalUtilities.ThrowUnmanagedException instead of the return value, which
    /// is 0 on the normal path.
    /// </summary>
    public unsafe int Execute(NativeRecord24S* physicalFiles)
    {
        List<DataCardItem> items = null;

        // Conversion runs before the try block, so an exception here leaves as a plain managed
        // exception rather than through ThrowUnmanagedException.
        ConversionUtils.ConvertPhysicalFiles(physicalFiles, ref items);

        try
        {
            m_dataCardCmd.Execute(items, this);

            // Form is read only after Execute has run on the items, and its parent is set before
            // ShowDialog displays it.
            ManagedUtil.WinFormUtil.SetModelessDialogParent(null, m_dataCardCmd.Form);

            m_dataCardCmd.ShowDialog();

            Module1.kah();
            Module1.kab();
        }
        catch (Exception error)
        {
            MarshalUtilities.ThrowUnmanagedException(error);
        }

        // Keeps this instance reachable up to this point, so it cannot be collected while the
        // calls above, which received it as their listener, are still running.
        GC.KeepAlive(this);
        return 0;
    }

#pragma warning restore CS1591

#endregion

#region Method
#pragma warning disable CS1591

    /// <summary>
    /// Takes the same input as Execute but reuses the existing dialog. A negative status from the
    /// server check is returned unchanged and leaves the dialog untouched; otherwise the converted
    /// items replace the dialog's contents and 0 is returned.
    /// </summary>
    public unsafe int RepopulateDialog(NativeRecord24S* physicalFiles)
    {
        List<DataCardItem> items = null;

        try
        {
            int status = GetServerStatusSelectedFilesandTheirParents(physicalFiles);

            if (status < 0)
            {
                return status;
            }

            // Conversion happens only after the status check passes, so a failed check never
            // builds the item list.
            ConversionUtils.ConvertPhysicalFiles(physicalFiles, ref items);

            m_dataCardCmd.RepopulateDialog(items);
        }
        catch (Exception error)
        {
            MarshalUtilities.ThrowUnmanagedException(error);
        }

        GC.KeepAlive(this);
        return 0;
    }

#pragma warning restore CS1591

#endregion

#region Method
#pragma warning disable CS1591

    public void DisplaySummaryCard()
    {
        m_dataCardCmd.DisplaySummaryCard();

        GC.KeepAlive(this);
    }

#pragma warning restore CS1591

#endregion

#region Method
#pragma warning disable CS1591

    /// <summary>
    /// The command's CadIdentifier is the pointer value under which this handler's entry is removed
    /// from CDataCardContextMapper.
    /// </summary>
    public virtual void DialogClosed()
    {
        IntPtr cadIdentifier = (IntPtr) m_dataCardCmd.CadIdentifier;

        RemoveByIntPtr(cadIdentifier);
    }

#pragma warning restore CS1591

#endregion

#region Method
#pragma warning disable CS1591

    /// <summary>
    /// Labels each item by its extension, compared case-insensitively: .dwg gives InventorDWG, and
    /// .iam, .idw, .ipn and .ipt give Inventor. Any other extension leaves the item out, so for
    /// a.IPT and b.txt only a.IPT is returned. An item equal to one already added makes Add throw.
    /// </summary>
    public virtual Dictionary<DataCardItem, string> GetFileExtensionToContent(List<DataCardItem> itemList)
    {
        Dictionary<DataCardItem, string> itemToContent = new Dictionary<DataCardItem, string>();

        foreach (DataCardItem item in itemList)
        {
            string extension = Path.GetExtension(item.Name);

            if (string.Compare(extension, ".dwg", true) == 0)
            {
                itemToContent.Add(item, "InventorDWG");
            }

            if (string.Compare(extension, ".iam", true) == 0
                || string.Compare(extension, ".idw", true) == 0
                || string.Compare(extension, ".ipn", true) == 0
                || string.Compare(extension, ".ipt", true) == 0)
            {
                itemToContent.Add(item, "Inventor");
            }
        }

        GC.KeepAlive(this);
        return itemToContent;
    }

#pragma warning restore CS1591

#endregion

#region Method
#pragma warning disable CS1591

    /// <summary>
    /// True when either lep or leo returns true for Module1.heu.
    /// CInContextCmdHdrImpl.IsSupportedType applies the same pair to a file's node.
    /// </summary>
    public virtual unsafe bool SupportCrossHighlighting()
    {
        bool returnValue = Module1.lep(Module1.heu) || Module1.leo(Module1.heu);

        GC.KeepAlive(this);
        return returnValue;
    }

#pragma warning restore CS1591

#endregion

#region Method
#pragma warning disable CS1591

    public DataCardCommand GetCommand()
    {
        return m_dataCardCmd;
    }

#pragma warning restore CS1591

#endregion

#region Method
#pragma warning disable CS1591

    /// <summary>
    /// Passes true to kai and kac only when no handlers remain. For example, removing the only
    /// entry leaves 0, so both receive true.
    /// </summary>
    public unsafe void RemoveByVaultDocument(VaultFileSystem.VaultDocument* pVaultDoc)
    {
        int remaining = CDataCardContextMapper.GetInstance().RemoveImplForContext(pVaultDoc);

        Module1.kai(remaining == 0);
        Module1.kac(remaining == 0);

        GC.KeepAlive(this);
    }

#pragma warning restore CS1591

#endregion

#region Method
#pragma warning disable CS1591

    /// <summary>
    /// Works like RemoveByVaultDocument but is keyed by a pointer value; DialogClosed calls it with
    /// the command's CadIdentifier.
    /// </summary>
    public void RemoveByIntPtr(IntPtr intPtr)
    {
        int remaining = CDataCardContextMapper.GetInstance().RemoveImplForIntPtr(intPtr);

        Module1.kai(remaining == 0);
        Module1.kac(remaining == 0);

        GC.KeepAlive(this);
    }

#pragma warning restore CS1591

#endregion

#region Private method
#pragma warning disable CS1591

    /// <summary>
    /// Maps each original item to a new item for the same path that carries the version of the
    /// physical file found now, or null when none is found. With includeUnchanged false, an item at
    /// version Id 5 whose file now reports Id 7 is kept, while one still at 5 or with no physical
    /// file is skipped. With true, every item is kept, even those with a null latest version.
    /// </summary>
    private unsafe Dictionary<DataCardItem, DataCardItem> GetLatestFileVersions(List<DataCardItem> items, bool includeUnchanged)
    {
        Dictionary<DataCardItem, DataCardItem> latestItems = new Dictionary<DataCardItem, DataCardItem>();

        foreach (DataCardItem item in items)
        {
            VaultFileSystem.PhysicalFile* physicalFile = Module1.GetPhysicalFile(item.FileFullPath);

            FileVersion latestVersion = physicalFile == null ? null : ConversionUtils.ConvertPhysicalFile(physicalFile);

            DataCardItem latestItem = new DataCardItem(item.FileFullPath, latestVersion);

            if (includeUnchanged || (latestVersion != null && item.FileVersion.Id != latestVersion.Id))
            {
                latestItems.Add(item, latestItem);
            }
        }

        GC.KeepAlive(this);
        return latestItems;
    }

    /// <summary>
    /// Acts on the handler registered for the document returned by Module1.ktw, which need not be
    /// this instance, and does nothing when none is registered. The current item is refreshed
    /// whether or not its version changed.
    /// </summary>
    private unsafe void RefreshCurrentFile()
    {
        CDataCardCmdHdrImpl impl = CDataCardContextMapper.GetInstance().GetImplForContext(Module1.ktw(), false);

        if (impl != null)
        {
            List<DataCardItem> items = new List<DataCardItem>();
            items.Add(impl.m_dataCardCmd.GetCurrentDataCardItem());

            Dictionary<DataCardItem, DataCardItem> latestItems = impl.GetLatestFileVersions(items, true);

            impl.m_dataCardCmd.UpdateFiles(latestItems);
        }

        GC.KeepAlive(this);
    }

    /// <summary>
    /// Only the new items are passed on, so the dialog's list is rebuilt from them rather than
    /// updated item by item.
    /// </summary>
    private unsafe void RefreshAllFiles()
    {
        CDataCardCmdHdrImpl impl = CDataCardContextMapper.GetInstance().GetImplForContext(Module1.ktw(), false);

        if (impl != null)
        {
            Dictionary<DataCardItem, DataCardItem> latestItems = impl.GetLatestFileVersions(impl.m_dataCardCmd.DataCardItems, true);

            impl.m_dataCardCmd.RepopulateDialog(new List<DataCardItem>(latestItems.Values));
        }

        GC.KeepAlive(this);
    }

    /// <summary>
    /// Works like RefreshCurrentFile, but for the dialog's selected items.
    /// </summary>
    private unsafe void RefreshSelectedFiles()
    {
        CDataCardCmdHdrImpl impl = CDataCardContextMapper.GetInstance().GetImplForContext(Module1.ktw(), false);

        if (impl != null)
        {
            Dictionary<DataCardItem, DataCardItem> latestItems = impl.GetLatestFileVersions(impl.m_dataCardCmd.SelectedItems, true);

            impl.m_dataCardCmd.UpdateFiles(latestItems);
        }

        GC.KeepAlive(this);
    }

    /// <summary>
    /// Passes only items whose version changed and skips UpdateFiles when none did, so an
    /// up-to-date dialog is left alone.
    /// </summary>
    private unsafe void RefreshOutdatedFiles()
    {
        CDataCardCmdHdrImpl impl = CDataCardContextMapper.GetInstance().GetImplForContext(Module1.ktw(), false);

        if (impl != null)
        {
            Dictionary<DataCardItem, DataCardItem> latestItems = impl.GetLatestFileVersions(impl.m_dataCardCmd.DataCardItems, false);

            if (latestItems.Count > 0)
            {
                impl.m_dataCardCmd.UpdateFiles(latestItems);
            }
        }

        GC.KeepAlive(this);
    }

#pragma warning restore CS1591

#endregion

#region Documented protected standard method
#pragma warning disable CS1591

    /// <summary>
    /// Only the disposing path releases the command; a call with false releases nothing.
    /// </summary>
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
