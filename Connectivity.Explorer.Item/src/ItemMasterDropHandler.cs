/*
 * Lets dragged files and file versions be dropped to create items from them through
 * PromoteCommand. CanDrop answers Link when the "VaultDataFormat" payload holds at least one file
 * or file version, and shows the create-items cursor over the drag source. Under Vault Office it
 * answers None. OnDrop gathers the same kinds of objects into an ExplorerSelectionContainer and
 * hands that container to the command.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault;
using Connectivity.Application.VaultBase;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
namespace Connectivity.Explorer.Item
{
    public class ItemMasterDropHandler : IExplorerDropHandler
    {
        /// <summary>
        /// Passed by ref to EnhancedCursorUtil on each CanDrop, so one cursor dictionary lasts for
        /// the life of this handler.
        /// </summary>
        private Dictionary<string, Cursor> m_cachedCursors = new Dictionary<string, Cursor>();
        public ItemMasterDropHandler()
        {
        }
        public DragDropEffects CanDrop(System.Windows.Forms.IDataObject data, out DragDropEffects allAvailableEffects)
        {
            DragDropEffects effects = DragDropEffects.None;
            VaultDataFormat format = data.GetData("VaultDataFormat") as VaultDataFormat;

            // Under Vault Office the payload is still read, but nothing is accepted.
            if (!ExplorerApp.IsVaultOffice)
            {
                if (format != null && format.Selections != null)
                {
                    // see if there is a file in this drag, if so we can drop this object.
                    foreach (IExplorerObject io in format.Selections)
                    {
                        if (io is FileExplorerObject || io is FileVersionExplorerObject)
                        {
                            effects = DragDropEffects.Link;
                            break;
                        }
                    }

                    if (effects == DragDropEffects.Link)
                    {
                        EnhancedCursorUtil.DragOverEnhanced(format.SourceControl, effects, null, ref m_cachedCursors,
                            Connectivity.Explorer.Item.Resource.DragCreateItems,
                            Connectivity.Explorer.Item.Resource.Item_16, 2);
                    }
                }
            }
            allAvailableEffects = effects;
            return effects;
        }

        public bool OnDrop(System.Windows.Forms.IDataObject data, DragDropEffects dropEffect)
        {
            // OnDrop does not consult IsVaultOffice. It filters the payload the same way CanDrop
            // does and runs PromoteCommand with whatever files remain.
            VaultDataFormat format = data.GetData("VaultDataFormat") as VaultDataFormat;

            if (format != null && format.Selections != null)
            {
                ExplorerSelectionContainer dropItems = new ExplorerSelectionContainer();
                foreach (IExplorerObject io in format.Selections)
                {
                    // File associations, which the other drop handlers accept, are left out here.
                    if (io is FileExplorerObject || io is FileVersionExplorerObject)
                    {
                        dropItems.Add(io, true);
                    }
                }

                PromoteCommand command = new PromoteCommand(dropItems);
                command.Execute();
            }

            return true;
        }

        /// <summary>
        /// Any drop menu is switched off, and the two-argument OnDrop does the work.
        /// </summary>
        public bool OnDrop(System.Windows.Forms.IDataObject data, DragDropEffects dropEffect, ExplorerSelectionContainer container, ref bool showmenu)
        {
            showmenu = false;
            return OnDrop(data, dropEffect);
        }
    }
}
