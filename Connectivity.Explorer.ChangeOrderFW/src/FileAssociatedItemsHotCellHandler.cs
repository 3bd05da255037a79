/*
 * Makes the ItemLinked column a clickable hot cell for rows whose value reads True, and adds a
 * hint to its tooltip. A click does nothing by itself. Navigate finds the item revision that links
 * to the row's file version and passes it to the calling navigator handler, or passes null when
 * none is found.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Document;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Framework;
using System.Windows.Forms;
using Connectivity.Explorer.Document.Dialogs;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Connectivity.Explorer.Document.Presenter;
using Connectivity.Services.Document;
using Autodesk.DataManagement.Client.Framework.Library;
using Connectivity.Services.Item;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class FileAssociatedItemsHotCellHandler : IHotCellNavigatorHandler 
    {
        readonly List<Control> m_controls = new List<Control>();

        #region IHotCellNavigatorHandler Members

        public string GetHotCellToolTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentValue, string currentToolTip)
        {
            string toolTip = currentToolTip;
            // The value is compared by its string form, so a boolean true ("True") qualifies while
            // null or false does not; IsHotCell uses the same test.
            if (propDef.SystemName == "ItemLinked" && currentValue != null && currentValue.ToString() == "True")
            {
                toolTip += "\n" + Resource.viewFileAssociatedItems;
            }
            return toolTip;
        }

        public bool IsHotCell(IExplorerObject row, PropertyDefinition propDef, object currentValue)
        {
            bool result = false;
            if (propDef.SystemName == "ItemLinked" && currentValue != null && currentValue.ToString() == "True")
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Has no effect; navigation for this cell goes through Navigate.
        /// </summary>
        public void OnHotCellClicked(IExplorerObject row, PropertyDefinition propDef, object currentValue, bool shiftKeyDown)
        {
        }

        public void Navigate(INavigatorHandler handler, IExplorerObject row, PropertyDefinition propDef, object currentValue)
        {
            try
            {
                if (!(handler is FileAttachmentControl) && !(row is FileVersionExplorerObject) && propDef.SystemName != "ItemLinked")
                {
                    return;
                }
                // Looks up the item revisions tied to the row's file version id; a null list ends
                // navigation without calling the handler.
                List<ItemRevision> itemRevisions = ItemServices.Instance.GetItemRevisionsByFileId(ConnectionManager.Instance.Connection,
                    ((FileVersionExplorerObject)row).FileVersion.VersionId);
                if (itemRevisions == null)
                {
                    return;
                }
                FileVersion fv = ((FileVersionExplorerObject)row).FileVersion;
                ItemRevision itemRev = null;
                // Each candidate revision costs one GetItemFileLinks call. The first revision with
                // a Normal or User link to exactly this file version wins, and the scan stops
                // there; other link types do not count.
                foreach (ItemRevision itemRevision in itemRevisions)
                {
                    List<ItemFileLink> fileLinks = ItemServices.Instance.GetItemFileLinks(ConnectionManager.Instance.Connection, new[] { itemRevision.IterationID });
                    bool exists = fileLinks.Exists(delegate(ItemFileLink link)
                    {
                        return link.FileIterationID == fv.VersionId && (link.FileLinkType == ItemFileLinkType.Normal || link.FileLinkType == ItemFileLinkType.User);
                    });

                    if (exists)
                    {
                        itemRev = itemRevision;
                        break;
                    }
                }
                IExplorerObject revItem = itemRev == null ? null : new Explorer.Item.ItemRevisionExplorerObject(itemRev);
                handler.Navigate(row, revItem);
            }
            catch (Exception ex)
            {
                // Service or lookup exceptions are shown in an error dialog and are not rethrown.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null); 
            }
        }

        #endregion
    }
}
