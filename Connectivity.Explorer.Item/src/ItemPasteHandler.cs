/*
 * Pastes copied explorer objects, read from the app-wide "ClipboardExplorerObjects" property, into
 * an item-explorer target. The runtime type of Destination picks one command: a promote for an
 * item master, a file association for an item revision or file, a BOM insert for an item UI object
 * holding a revision, and an assign for a BOM row. IsPasteEnabled checks the same clipboard list
 * against Destination so the UI can enable the action. Destination has to be set before either
 * method is called, because both branch on it.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Explorer.Item
{
    class ItemPasteHandler : IPasteHandler
    {
        /// <summary>
        /// Backing field for Destination. It stays null until the caller sets it, and with null
        /// neither Paste nor IsPasteEnabled does anything.
        /// </summary>
        object m_destinationObject;

        public void Paste()
        {
            // get list of copied explorer objects
            List<IExplorerObject> explorerObjects = null;
            // The bool result is not used here. The null check below covers both a missing
            // property and a stored null list.
            Connectivity.Common.CommonApp.Instance.TryGetProperty<List<IExplorerObject>>
               ("ClipboardExplorerObjects", out explorerObjects);
            if (explorerObjects != null)
            {
                // dest = item master
                if (Destination is ItemMaster)
                {
                    // copy old object into new group/inc and promote to next lifecyle state
                    ExplorerSelectionSet selSet = new ExplorerSelectionContainer();
                    // The whole clipboard list goes into one selection, so a single PromoteCommand
                    // runs over every copied object.
                    explorerObjects.ForEach(delegate(IExplorerObject expObj) { selSet.Objects.Add(expObj); });
                    PromoteCommand cmd = new PromoteCommand(selSet);
                    cmd.Execute();
                }
                // dest = item rev/file
                else if (Destination is ItemRevisionExplorerObject || Destination is FileExplorerObject)
                {
                    // If the conversion yields null, the paste silently does nothing.
                    IEntity destEntity = (Destination as IExplorerObject).ConvertToVdfIEntity(ConnectionManager.Instance.Connection);
                    if (destEntity != null)
                    {
                        // A revision destination receives every copied object, converted to VDF
                        // entities, as the second argument of the association command.
                        if (destEntity is ItemRevision)
                        {
                            // copied = file
                            List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity> parents
                                = explorerObjects.ConvertToVdfIEntities(ConnectionManager.Instance.Connection);
                            ItemFileAssociationCommand cmd = new ItemFileAssociationCommand(destEntity as ItemRevision, parents);
                            cmd.Execute();
                        }
                        else if (destEntity is FileIteration)
                        {
                            // Only the first copied item revision is used. First throws if none is
                            // present, which IsPasteEnabled rules out for a file destination
                            // because it requires an ItemRevisionExplorerObject in the list.
                            ItemRevisionExplorerObject revFolder = explorerObjects.First(delegate(IExplorerObject expObj)
                                { return expObj is ItemRevisionExplorerObject; }) as ItemRevisionExplorerObject;
                            // copied = rev
                            ItemRevision parent
                                = (revFolder as IExplorerObject).ConvertToVdfIEntity(ConnectionManager.Instance.Connection) as ItemRevision;
                            List<IEntity> children = new List<IEntity>();
                            children.Add((Destination as IExplorerObject).ConvertToVdfIEntity(ConnectionManager.Instance.Connection ));
                            ItemFileAssociationCommand cmd = new ItemFileAssociationCommand(parent, children);
                            cmd.Execute();
                        }
                    }
                }
                else if (Destination is ItemUIObject)
                {
                    ItemUIObject destObject = Destination as ItemUIObject;
                    // The revision check comes first, so an object that has both a revision and a
                    // BOM component is handled as an insert target.
                    if (destObject.ItemRevision != null)
                    {
                        // dest is item rev target
                        InsertBOMCommand insertCmd = new InsertBOMCommand(destObject, explorerObjects, true);
                        insertCmd.Execute();
                    }
                    else if (destObject.BOMComponent != null)
                    {
                        // dest is bom row
                        IExplorerObject assignTo = null;
                        // The first qualifying object wins. For a clipboard of [file, revA, revB],
                        // revA is assigned and revB is ignored.
                        foreach (IExplorerObject expObj in explorerObjects)
                        {
                            // only assign one instance - no need to loop thorugh each explorer object in selection
                            // this could happen if the user multi selects for copy
                            if (expObj is ItemRevisionExplorerObject ||
                                (expObj is ItemUIObject && (expObj as ItemUIObject).ItemRevision != null))
                            {
                                assignTo = expObj;
                                break;
                            }
			            }
			
                        // If nothing in the clipboard qualifies, the BOM row is left unchanged.
                        if (assignTo != null)
                        {
                            AssignToCommand asCmd = new AssignToCommand(destObject, assignTo);
                            asCmd.Execute();
                        }
                    }
                }
            }
        }

        public bool IsPasteEnabled()
        {
            bool bIsPasteEnabled = false;
            // get list of copied explorer objects
            List<IExplorerObject> explorerObjects = null;
            // Here the TryGetProperty result does gate the check. A missing property or a null
            // list leaves paste disabled.
            if (Connectivity.Common.CommonApp.Instance.TryGetProperty<List<IExplorerObject>>
               ("ClipboardExplorerObjects", out explorerObjects))
            {
                if (explorerObjects != null)
                {
                    foreach (IExplorerObject expObj in explorerObjects)
                    {
                        // dest = item master
                        // dest = item rev/file OR dest = file entity class file under item edit
                        // paste group/file
                        if (Destination is ItemMaster || Destination is ItemRevisionExplorerObject)
                        {
                            // copied = file
                            if (expObj is FileExplorerObject)
                            {
                                bIsPasteEnabled = true;
                            }
                            // copied = file instance (atm, only used to detach/promote)
                            else if (expObj is FileVersionExplorerObject)
                            {
                                bIsPasteEnabled = true;
                            }
                        }
                        // dest = file
                        // dest = file entity class under item edit
                        // paste item file
                        else if (Destination is FileExplorerObject)
                        {
                            // A file destination accepts only a copied item revision, which
                            // matches the revision that Paste looks up with First.
                            if (expObj is ItemRevisionExplorerObject)
                            {
                                bIsPasteEnabled = true;
                            }
                        }
                        else if (Destination is ItemUIObject)
                        {
                            // dest is item rev target or BOM row
                            if (expObj is ItemRevisionExplorerObject)
                            {
                                bIsPasteEnabled = true;
                            }
                            else if (expObj is ItemUIObject && (expObj as ItemUIObject).ItemRevision != null)
                            {
                                bIsPasteEnabled = true;
                            }
                        }

                        // The flag is never reset inside the loop, so once any object qualifies
                        // the result is true. Breaking early only skips the remaining checks.
                        if (bIsPasteEnabled)
                        {
                            // as soon as we have one supported type of paste, quit the loop
                            break;
                        }
                    }
                }
            }

            // False for an empty list or for a Destination of any type not tested above.
            return bIsPasteEnabled;
        }

        #region IPasteHandler Members

        /// <summary>
        /// Set by the paste framework before Paste or IsPasteEnabled runs. It accepts any object
        /// without checking.
        /// </summary>
        public object Destination
        {
            get
            {
                return m_destinationObject;
            }
            set
            {
                m_destinationObject = value;
            }
        }

        #endregion
    }
}
