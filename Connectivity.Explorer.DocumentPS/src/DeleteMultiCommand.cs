/*
 * Deletes the selected objects: link entities are handled here, and every other selection goes to
 * the base MultiCommmand. getLinkStatus classifies the selection as all links, mixed, or no links,
 * and both OnUpdate and OnExecute branch on that result. A pure link selection is confirmed by the
 * user and removed with one DeleteLinks request, after which custom entity parents are refreshed.
 * A mixed selection is disabled and ignored, and a selection without links uses the base behavior.
 * IsSupported also accepts any entity that carries LinkInfo, on top of whatever the base accepts.
 */
using System;
using System.Collections.Generic;

using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using System.Windows.Forms;
using Connectivity.Services.Document;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Foundation.Utils;

namespace Connectivity.Explorer.DocumentPS
{
    public class DeleteMultiCommand : MultiCommmand
    {
        public DeleteMultiCommand() { }

        public DeleteMultiCommand(String data) : base(data) { }

        public override void OnExecute(ExplorerCommandContext context)
        {
            if (context == null)
            {
                return;
            }
            ExplorerSelectionSet selection = context.CurrentSelectionSet;
            if (selection == null || selection.Objects == null || selection.Objects.Count <= 0)
            {
                return;
            }
            
            bool allLinks = true;
            bool someLinks = false;
            // The initial values are placeholders only; getLinkStatus assigns both out parameters.
            this.getLinkStatus(selection, out allLinks, out someLinks);
            if (allLinks)
            {
                String prompt = String.Empty;
                // A single link is named in the prompt. Several links are counted instead, so
                // three selected links give the multi-link prompt formatted with 3.
                if(selection.Objects.Count == 1)
                {
                   IExplorerObject explorerObj = selection.Objects[0] as IExplorerObject;
                   if(explorerObj != null)
                   {
					   IEntity entity = explorerObj.ContainedObject as IEntity;
					   // If the single object holds no entity, the prompt stays empty and nothing
					   // is deleted, because the confirmation below requires a non-empty prompt.
					   if (entity != null)
					   {
						   prompt = String.Format(Connectivity.Explorer.DocumentPS.Resource.deleteLinkPrompt, entity.EntityName);
					   }
					}

                }else
                {
                    prompt = String.Format(Connectivity.Explorer.DocumentPS.Resource.deleteMultiLinkPrompt, selection.Objects.Count);
                }
                // Deletion runs only after the user answers Yes. Any other answer leaves the
                // selection untouched and ends the command.
                if (!String.IsNullOrEmpty(prompt) &&  Library.ShowMessage(prompt, Connectivity.Explorer.DocumentPS.Resource.deleteLinkCaption, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo) == DialogResult.Yes)
                {
                    List<IEntity> linksTodelete = new List<IEntity>();
                    List<IEntity> linkParentsToDelete = new List<IEntity>();
                    // Each link entity is collected together with its LinkInfo.Parent. The parents
                    // are used after the request to refresh the custom entity side.
                    foreach (IExplorerObject expObj in selection.Objects)
                    {
                        //File and Folder links stored in IEntity
                        if (expObj.ContainedObject is IEntity)
                        {
                            IEntity entity = expObj.ContainedObject as IEntity;
                            if (entity != null)
                            {
								// Link data is bidirectional - for that reason we must delete backlinks.
								linksTodelete.Add(entity);

                            // We need objects with actual link data for deleting backlinks - use LinkInfo.Parent
                                linkParentsToDelete.Add(entity.LinkInfo.Parent);
                     }
                        }
                    }
                    // One DeleteLinks request covers every collected link and uses the current
                    // vault connection.
                    Connectivity.Request.Document.Request.Links.DeleteLinks deleteLinks = new Connectivity.Request.Document.Request.Links.DeleteLinks(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, linksTodelete);
                    // The request and the change-list updates both run inside the dispatcher's
                    // using block. The dispatcher is disposed after both, including when the
                    // return below leaves the block.
                    using (EntityCurrencyChangeDispatcher dispatcher = new EntityCurrencyChangeDispatcher())
                    {
                        Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(deleteLinks);

                        // For custom entity links we need to update back links too
                        foreach (IEntity entity in linkParentsToDelete)
                        {
                            // Only parents that are custom entities are refreshed. For each one,
                            // CustomEntityTypeCache builds a new explorer object, which is
                            // reported to the change list when it is not null.
                            CustomEntity ce = entity as CustomEntity;
                            if (ce != null)
                            {
                                IExplorerObject customEntityEo = CustomEntityTypeCache.Instance.CreateCustomEntityExplorerObjectInstance(ce);
                                if (customEntityEo != null)
                                {
                                    context.ChangeList.OnUpdate(customEntityEo, false);
                                }
                            }
                        }

                        return;
                    }
                }
            } 
            else if (!allLinks && someLinks)
            {
                //can't mix and match
                return;
            }
            else
            {
                // When ExplorerApp.IsVaultOffice is set and HasDesignDocument finds a design
                // document in the selection, an error is shown and nothing is deleted.
                if (ExplorerApp.IsVaultOffice && ExplorerApp.HasDesignDocument(selection))
                {
                    Library.ShowError(Resource.DeleteMultiVOError, Resource.DeleteMulti);
                    return;
                }
                base.OnExecute(context);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Without a selection the command stays visible but disabled.
            if (context.CurrentSelectionSet == null)
            {
                commandState.Enabled = false;
                commandState.Visible = true;
                return;
            }

            bool allLinks = true;
            bool someLinks = false;
            this.getLinkStatus(context.CurrentSelectionSet, out allLinks, out someLinks);
            // An all-link selection is enabled without consulting the base command. A mixed
            // selection is visible but disabled, and only a selection without links defers to the
            // base OnUpdate.
            if (allLinks)
            {
                commandState.Enabled = true;
                commandState.Visible = true;
            }
            else if (someLinks)
            {
                commandState.Enabled = false;
                commandState.Visible = true;
            }
            else
            {
                base.OnUpdate(context,ref commandState);
            }
        }

        /// <summary>
        /// Scans the selection once. allLinks ends true only for a non-empty selection in which
        /// every object holds an entity with LinkInfo, and someLinks is true if any object does.
        /// For example, two link entities plus one entity without LinkInfo give allLinks false and
        /// someLinks true, which is the mixed case. An empty selection gives false for both.
        /// </summary>
        private void getLinkStatus(ExplorerSelectionSet selectionset, out bool allLinks, out bool someLinks)
        {
            allLinks = selectionset.Objects.Count > 0;
            someLinks = false;
            foreach (IExplorerObject expObj in selectionset.Objects)
            {
                if (expObj.ContainedObject is IEntity)
                {
                    Boolean isLink = (expObj.ContainedObject as IEntity).LinkInfo != null;
                    allLinks = allLinks && isLink;
                    if (!someLinks)
                    {
                        someLinks = isLink;
                    }
                }
                else
                {
                    // An object that holds no entity rules out an all-link selection but leaves
                    // someLinks unchanged.
                    allLinks = false;
                }
            }

        }

        /// <summary>
        /// Any entity with LinkInfo is supported; every other object defers to the base check.
        /// </summary>
        protected override bool IsSupported(IExplorerObject expObj)
        {
            if (expObj.ContainedObject != null)
            {
                IEntity entity = expObj.ContainedObject as IEntity;
                if (entity != null)
                {
                    if (entity.LinkInfo != null)
                    {
                        return true;
                    }
                }
            }
            return base.IsSupported(expObj);
        }
    }
}
