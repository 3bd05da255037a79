/*
 * Implements the search command as a lazily created singleton that opens the search dialog
 * modelessly in AutoCAD for the current Vault connection. Closing the dialog clears the singleton,
 * so the next GetInstance builds a fresh command. The context-menu and drag-and-drop callbacks do
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Connectivity.ClientShared.Doc.API;
using Connectivity.InCAD.API;
using Connectivity.Services.Document;

namespace Vault
{
  public class SearchCmdImpl : SearchCommand, SearchEventListener
  {
    public static SearchCmdImpl m_instance;

    public static SearchCmdImpl GetInstance()
    {
      if (SearchCmdImpl.m_instance == null)
        SearchCmdImpl.m_instance = new SearchCmdImpl();
      return SearchCmdImpl.m_instance;
    }

    public static void DeleteInstance() => SearchCmdImpl.m_instance = (SearchCmdImpl) null;

    public void ShowDialog()
    {
      // The base class supplies the dialog for the current connection; a dialog that is already
      // visible is not shown a second time.
      Form dialog = this.GetDialog(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection);
      // Marks the calling thread as a foreground thread before the dialog is shown.
      Thread.CurrentThread.IsBackground = false;
      if (!dialog.Visible)
      {
        try
        {
          Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(dialog);
        }
        catch (Exception ex)
        {
          // A failure to show the dialog is reported in a message box rather than passed back to
          // the caller.
          MessageBox.Show(ex.Message);
        }
      }
      GC.KeepAlive(this);
    }

    public virtual void OnDialogClosed()
    {
      SearchCmdImpl.DeleteInstance();
      GC.KeepAlive(this);
    }

    public virtual void OnSearchContextMenuDisplay(
      List<FileVersion> filesSelected,
      ref List<Connectivity.InCAD.API.MenuItem> listMenuItems)
    {
    }

    public virtual void OnSearchContextMenuSelection(
      int menuItemIdentifier,
      List<FileVersion> filesSelected)
    {
    }

    public virtual void OnDragAndDropStarted(List<FileVersion> filesSelected, ref bool bAllowDragAndDrop)
    {
    }

    public virtual void OnDragAndDropExecuted(List<FileVersion> filesSelected)
    {
    }

    private SearchCmdImpl()
      // C# cannot hand `this` to the base constructor: with no listener given, the command listens itself.
      : base((SearchEventListener) null, (DataCollectionMgr) DataCollectionMgrImpl.GetInstance())
    {
      GC.KeepAlive(this);
    }
  }
}
