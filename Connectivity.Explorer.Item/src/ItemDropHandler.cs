/*
 * Three drop handlers let explorer selections be dragged onto item targets. ItemDropHandler and
 * ItemAssocDropHandler attach dragged files, file versions or file associations to an item
 * revision through ItemFileAssociationCommand. BomDropHandler puts dragged item revisions into a
 * bill of materials, either inserting them under a revision row or assigning one to a component
 * row. In every handler CanDrop reads the "VaultDataFormat" payload, answers Link or None, and
 * shows a custom cursor when it answers Link. OnDrop reads the same payload again and runs the
 * command.
 */
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Application.VaultBase;
using Connectivity.Common.Windows;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Attaches files to the one item revision object given at construction, and offers drops only
    /// while no edit-mode dialog is open.
    /// </summary>
    public class ItemDropHandler : IExplorerDropHandler
    {
        private ItemRevisionExplorerObject m_targetItem;
        /// <summary>
        /// Handed by ref to EnhancedCursorUtil on every CanDrop, so a single dictionary serves all
        /// drags over this handler instance.
        /// </summary>
        private Dictionary<string, Cursor> m_cachedCursors = new Dictionary<string, Cursor>();
        public ItemDropHandler(ItemRevisionExplorerObject targetItem)
        {
            m_targetItem = targetItem;

        }
        public DragDropEffects CanDrop(System.Windows.Forms.IDataObject data, out DragDropEffects allAvailableEffects)
        {
            DragDropEffects effects = DragDropEffects.None;
            // While an edit-mode dialog exists nothing is accepted and the answer stays None.
            if (!EditCreateForm.EditModeDialogExists)
            {
                VaultDataFormat format = data.GetData("VaultDataFormat") as VaultDataFormat;

                if (format != null && format.Selections != null)
                {
                    // see if there is a file in this drag, if so we can drop this object.
                    foreach (IExplorerObject io in format.Selections)
                    {
                        // One qualifying selection is enough: a drag holding a single file among
                        // objects of other types still yields Link.
                        if (io is FileExplorerObject
                            || io is FileVersionExplorerObject
                            || io is FileAssociationExplorerObject)
                        {
                            effects = DragDropEffects.Link;
                            break;
                        }
                    }

                    if (effects == DragDropEffects.Link)
                    {
                        // The add-association cursor is drawn over the drag's source control, and
                        // only when the answer is Link.
                        EnhancedCursorUtil.DragOverEnhanced(format.SourceControl, effects, null, ref m_cachedCursors,
                            Connectivity.Explorer.Item.Resource.DragAddFileAssociations,
                            Connectivity.Explorer.Item.Resource.Item_16, 2);
                    }
                }
            }
            // Link is the only effect ever offered, so the full set of available effects equals
            // the chosen effect.
            allAvailableEffects = effects;
            return effects;
        }

        public bool OnDrop(System.Windows.Forms.IDataObject data, DragDropEffects dropEffect)
        {
            if (m_targetItem != null)
            {
                // The target is converted to the VDF entity the association command takes; if that
                // gives no ItemRevision, the drop does nothing but still returns true.
                ItemRevision itemIter = m_targetItem.ConvertToVdfIEntity(ConnectionManager.Instance.Connection) as ItemRevision;
                if (itemIter != null)
                {
                    VaultDataFormat format = data.GetData("VaultDataFormat") as VaultDataFormat;

                    if (format != null && format.Selections != null)
                    {
                        List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity> ents = new List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity>();
                        foreach (IExplorerObject io in format.Selections)
                        {
                            if (io is FileExplorerObject || io is FileVersionExplorerObject)
                            {
                                ents.Add(io.ConvertToVdfIEntity(ConnectionManager.Instance.Connection));
                            }
                            else if (io is FileAssociationExplorerObject) 
                            {
                                // An association carries only a file version id, so the file is
                                // fetched by that id and wrapped in a FileExplorerObject to reach
                                // the same VDF conversion as a dragged file.
                                Connectivity.Services.Document.File file = Connectivity.Services.Document.DocServices.Instance.GetFileByVersionId(ConnectionManager.Instance.Connection, 
                                    (io as FileAssociationExplorerObject).FileAssociation.FileIterationID);
                                FileExplorerObject fio = new FileExplorerObject(file);
                                ents.Add(fio.ConvertToVdfIEntity(ConnectionManager.Instance.Connection));
                            }
                        }


                        // All collected files go to the revision in one command run; selections of
                        // other types were skipped in the loop above.
                        ItemFileAssociationCommand faCmd = new ItemFileAssociationCommand(itemIter, ents);
                        faCmd.Execute();

                    }

                }
            }
            return true;
        }

        /// <summary>
        /// Any drop menu is switched off and the container argument is ignored; the two-argument
        /// OnDrop does the work.
        /// </summary>
        public bool OnDrop(System.Windows.Forms.IDataObject data, DragDropEffects dropEffect, ExplorerSelectionContainer container, ref bool showmenu)
        {
            showmenu = false;
            return OnDrop(data, dropEffect);
        }
    }

    /// <summary>
    /// Attaches files to the item revision shown in an associated-files control, and accepts drags
    /// only while that control is in edit or new mode.
    /// </summary>
    public class ItemAssocDropHandler : IExplorerDropHandler
    {
        private ItemAssocFilesControl m_targetControl;
        private Dictionary<string, Cursor> m_cachedCursors = new Dictionary<string, Cursor>();
        public ItemAssocDropHandler(ItemAssocFilesControl targetControl)
        {
            m_targetControl = targetControl;

        }
        public DragDropEffects CanDrop(System.Windows.Forms.IDataObject data, out DragDropEffects allAvailableEffects)
        {
            DragDropEffects effects = DragDropEffects.None;
            if (m_targetControl != null && m_targetControl.Mode.IsEditOrNewMode())
            {
                VaultDataFormat format = data.GetData("VaultDataFormat") as VaultDataFormat;

                if (format != null && format.Selections != null)
                {
                    // The control's current associations, used to spot dragged associations that
                    // it already holds.
                    List<FileAssociationExplorerObject> assocFiles = m_targetControl.FileList;
                    // see if there is a file in this drag, if so we can drop this object.
                    foreach (IExplorerObject io in format.Selections)
                    {
                        // Only files and file versions set Link. A dragged association whose
                        // FileIterationID is already in the list ends the scan, while an
                        // association not in the list is passed over. Order therefore decides the
                        // result: [listed association, file] gives None, and [file, listed
                        // association] gives Link.
                        if (io is FileAssociationExplorerObject)
                        {
                            bool hasFile = false;
                            foreach (FileAssociationExplorerObject fao in assocFiles)
                            {
                                if (fao.FileAssociation.FileIterationID == (io as FileAssociationExplorerObject).FileAssociation.FileIterationID)
                                {
                                    hasFile = true;
                                    break;
                                }
                            }
                            if (hasFile)
                                break;
                        }

                        if (io is FileExplorerObject
                            || io is FileVersionExplorerObject)
                        {
                            effects = DragDropEffects.Link;
                            break;
                        }


                    }

                    if (effects == DragDropEffects.Link)
                    {
                        EnhancedCursorUtil.DragOverEnhanced(format.SourceControl, effects, null, ref m_cachedCursors,
                            Connectivity.Explorer.Item.Resource.DragAddFileAssociations,
                            Connectivity.Explorer.Item.Resource.Item_16, 2);
                    }
                }
            }
            allAvailableEffects = effects;
            return effects;
        }

        public bool OnDrop(System.Windows.Forms.IDataObject data, DragDropEffects dropEffect)
        {
            if (m_targetControl != null && m_targetControl.Mode.IsEditOrNewMode())
            {
                ItemRevision itemIter = null;
                // The target revision comes from the control's data model rather than a stored
                // object. With no ItemDataMgr, or no ItemRevision after conversion, the drop does
                // nothing.
                ItemDataMgr mgr = m_targetControl.ExplorerDataModel as ItemDataMgr;
                if (mgr != null)
                {
                    itemIter = mgr.GetTargetItemRevision().ConvertToVdfIEntity(ConnectionManager.Instance.Connection) as ItemRevision;
                }
                if (itemIter != null)
                {
                    VaultDataFormat format = data.GetData("VaultDataFormat") as VaultDataFormat;

                    if (format != null && format.Selections != null)
                    {
                        List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity> ents = new List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity>();
                        foreach (IExplorerObject io in format.Selections)
                        {
                            if (io is FileExplorerObject || io is FileVersionExplorerObject)
                            {
                                ents.Add(io.ConvertToVdfIEntity(ConnectionManager.Instance.Connection));
                            }
                            else if (io is FileAssociationExplorerObject)
                            {
                                Connectivity.Services.Document.File file = Connectivity.Services.Document.DocServices.Instance.GetFileByVersionId(
                                    ConnectionManager.Instance.Connection, (io as FileAssociationExplorerObject).FileAssociation.FileIterationID);
                                FileExplorerObject fio = new FileExplorerObject(file);
                                ents.Add(fio.ConvertToVdfIEntity(ConnectionManager.Instance.Connection));
                            }
                        }

                        // Focus goes to the associated-files control before the command runs;
                        // ItemDropHandler sets no focus.
                        Api.SetFocus(m_targetControl);

                        ItemFileAssociationCommand faCmd = new ItemFileAssociationCommand(itemIter, ents);
                        faCmd.Execute();

                    }

                }
            }
            return true;
        }

        public bool OnDrop(System.Windows.Forms.IDataObject data, DragDropEffects dropEffect, ExplorerSelectionContainer container, ref bool showmenu)
        {
            showmenu = false;
            return OnDrop(data, dropEffect);
        }
    }

    /// <summary>
    /// Handles drops of item revisions onto rows of a BOM control. The caller supplies the target
    /// row through TargetUIObject.
    /// </summary>
    public class BomDropHandler : IExplorerDropHandler
    {
        private ItemUIObject m_targetUIObj;
        private ItemRevBomControl m_targetControl;
        /// <summary>
        /// A context created together with the handler; LocalDrop reads its ActiveControl.
        /// </summary>
        private ExplorerCommandContext cmdContext = new ExplorerCommandContext();
        private Dictionary<string, Cursor> m_cachedCursors = new Dictionary<string, Cursor>();
        public BomDropHandler(ItemRevBomControl targetControl)
        {
            m_targetControl = targetControl;
        }
        /// <summary>
        /// True when the context's active control is this same BOM control. AllowDropOrPaste
        /// receives this value when deciding whether a drop is allowed.
        /// </summary>
        public bool LocalDrop
        {
            get
            {
                return m_targetControl == cmdContext.ActiveControl as ItemRevBomControl;
            }
        }
        public ItemUIObject TargetUIObject
        {
            get
            {
                return m_targetUIObj;
            }
            set
            {
                m_targetUIObj = value;
            }
        }
        /// <summary>
        /// Both CanDrop and OnDrop go through here, so the control's AllowDropOrPaste decides
        /// whether any drop is possible at all.
        /// </summary>
        public bool AllowDrop()
        {
            return m_targetControl != null && m_targetControl.AllowDropOrPaste(LocalDrop);
        }
        public DragDropEffects CanDrop(System.Windows.Forms.IDataObject data, out DragDropEffects allAvailableEffects)
        {
            DragDropEffects effects = DragDropEffects.None;
            if (AllowDrop())
            {
                VaultDataFormat format = data.GetData("VaultDataFormat") as VaultDataFormat;

                if (format != null && format.Selections != null)
                {
                    foreach (IExplorerObject io in format.Selections)
                    {
                        // Accepted sources are item revision objects and UI rows that carry an
                        // item revision; a row without a revision does not count.
                        if (io is ItemRevisionExplorerObject)
                        {
                            effects = DragDropEffects.Link;
                            break;
                        }
                        else if (io is ItemUIObject && (io as ItemUIObject).ItemRevision != null)
                        {
                            effects = DragDropEffects.Link;
                            break;
                        }
                    }

                    // No cursor is set while TargetUIObject is null, though the answer can still
                    // be Link. The cursor reads insert-row over a revision row and assign-row
                    // otherwise, and it is drawn over the BOM control rather than the drag source.
                    if (effects == DragDropEffects.Link && TargetUIObject != null)
                    {
                        EnhancedCursorUtil.DragOverEnhanced(m_targetControl, effects, null, ref m_cachedCursors,
                            TargetUIObject.IsItemRevision ? Connectivity.Explorer.Item.Resource.DragInsertRow : Connectivity.Explorer.Item.Resource.DragAssignRow,
                            Connectivity.Explorer.Item.Resource.Item_16, 2);
                    }
                }
            }
            allAvailableEffects = effects;
            return effects;
        }

        public bool OnDrop(System.Windows.Forms.IDataObject data, DragDropEffects dropEffect)
        {
            if (AllowDrop() && m_targetUIObj != null)
            {
                VaultDataFormat format = data.GetData("VaultDataFormat") as VaultDataFormat;

                if (format != null && format.Selections != null)
                {
                    // Every selection is copied, not only item revisions, and InsertBOMCommand
                    // receives the full list.
                    List<IExplorerObject> ents = new List<IExplorerObject>(format.Selections.Cast<IExplorerObject>());

                    Api.SetFocus(m_targetControl);

                    // A target row that has an item revision takes the insert path, even if it
                    // also has a BOM component.
                    if (m_targetUIObj.ItemRevision != null)
                    {
                        InsertBOMCommand cmd = new InsertBOMCommand(m_targetUIObj, ents, true);
                        cmd.Execute();
                    }
                    else if (m_targetUIObj.BOMComponent != null)
                    {
                        // grab the first selection object that works
                        // for this UI
                        IExplorerObject itemIterUIObj = null;
                        // Assign takes a single source: the first selection that would have made
                        // CanDrop answer Link. If there is none, no command runs.
                        foreach (IExplorerObject io in ents)
                        {
                            if (io is ItemRevisionExplorerObject)
                            {
                                itemIterUIObj = io;
                                break;
                            }
                            else if (io is ItemUIObject && (io as ItemUIObject).ItemRevision != null)
                            {
                                itemIterUIObj = io;
                                break;
                            }
                        }
                        if (itemIterUIObj != null)
                        {
                            AssignToCommand cmd = new AssignToCommand(m_targetUIObj, itemIterUIObj);
                            cmd.Execute();
                        }
                    }

                }
            }
            // True is returned even when neither command ran.
            return true;
        }

        public bool OnDrop(System.Windows.Forms.IDataObject data, DragDropEffects dropEffect, ExplorerSelectionContainer container, ref bool showmenu)
        {
            showmenu = false;
            return OnDrop(data, dropEffect);
        }
    }

}
