/*
 * Opens the folder view at a file linked to a single selected item revision, or tells the user the
 * item has no assigned files. HasCompositionFiles gathers component and attachment links and
 * resolves them to file versions in m_fileVersions, which OnExecute then reads, so the check must
 * run before navigation. Each execution is recorded under a fixed command name, even when no
 * revision was found.
 */
using System;
using System.Collections.Generic;

using Autodesk.DataManagement.Client.Framework.Forms;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
  using ItemRevision = Connectivity.Services.Item.ItemRevision;

  public class GoToFolderAddinCommand : ItemRevCommandBase
  {
    /// <summary>
    /// Written by HasCompositionFiles and read straight after in OnExecute. When the check returns
    /// false the list is skipped, so contents from an earlier run are not used.
    /// </summary>
    List<FileVersion> m_fileVersions = new List<FileVersion>();
    public override void OnExecute(ExplorerCommandContext context)
    {
      ItemRevision itemRev = GetItemRevision(context);
      if (null != itemRev)
      {
        if (HasCompositionFiles(itemRev) && null != m_fileVersions && m_fileVersions.Count > 0)
        {
          Document.ShowFoldersCommand gotoFolderCmd = new Document.ShowFoldersCommand();
          gotoFolderCmd.Execute(context, m_fileVersions[0]);
        }
        else
        {
          Library.ShowMessage(Resource.ItemHasNoAssignedFiles, Resource.ItemHasNoAssignedFiles);
        }
      }
      CIPService.GetInstance().RecordCommandExecuted("Vault.GoTo.Folder");
    }

    public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
    {
      commandState.Visible = true;
      commandState.Enabled = IsSingleSelectedItemRev_NotUncommitted(context.CurrentSelectionSet);
    }

    #region Private Members
    /// <summary>Gets the item revision for a single selected item</summary>
    ItemRevision GetItemRevision(ExplorerCommandContext context)
    {
      ItemRevision item = null;
      ExplorerSelectionSet objects = context.CurrentSelectionSet;
      // Returns null unless exactly one object is selected; an ItemUIObject with no revision also
      // yields null.
      if (objects == null || objects.Objects.Count != 1) return item;

      IExplorerObject obj = objects.GetSingleSelection();
      if (obj is ItemUIObject)
      {
        if(((ItemUIObject)obj).ItemRevision != null)
          item = ((ItemUIObject)obj).ItemRevision.ItemRevision;
      }
      else if (obj is ItemRevisionExplorerObject) item = ((ItemRevisionExplorerObject)obj).ItemRevision;

      return item;
    }

    private bool HasCompositionFiles(Connectivity.Services.Item.ItemRevision itemRev)
    {
      try
      {
        // Component and attachment links are merged, so an item that has only attachments still
        // counts as having files.
        List<FileAssociation> assocs = itemRev.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Component);
        assocs.AddRange(itemRev.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Attachment));

        if (null != assocs && assocs.Count > 0)
        {
          List<long> fileVersionIds = new List<long>(assocs.Count);
          foreach (FileAssociation assoc in assocs)
          {
            fileVersionIds.Add(assoc.FileIterationID);
          }

          m_fileVersions = FileAssociationManager.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, fileVersionIds);
          if(m_fileVersions.Count > 0 )
          {
            return true;
          }
        }
        return false;
      }
      catch
      {
        return false;
      }
      
    }

    #endregion
  }
}
