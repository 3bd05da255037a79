/*
 * Creates links to the objects on the application clipboard. The target is either the folder
 * selected in the navigation panel or a custom entity selected in the view panel. Both OnUpdate
 * and OnExecute read the explorer objects stored under the "ClipboardExplorerObjects" application
 * property and resolve each one to an entity through the same three cases. OnUpdate enables the
 * command when at least one clipboard object resolves and a folder or custom entity target is
 * present. OnExecute sends the matching request wrapper, then updates the change list or the view
 * selection.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Services.Document;
using Connectivity.Explorer.Foundation.Utils;
using Connectivity.Explorer.UserUI;
using Autodesk.DataManagement.Client.Framework.Forms;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.DocumentPS
{
    public class PasteAsLinkCommand : ExplorerCommand
    {

        public PasteAsLinkCommand()
            : base()
        {

        }

        //This occurs when the paste as a link is clicked
        public override void OnExecute(ExplorerCommandContext context)
        {
            //Get the selected nav item
            ExplorerSelectionSet navSelection = context.NavSelectionSet;

            //Make sure there is only one single entity selected in the nav panel
            if (navSelection == null || navSelection.Objects.Count != 1)
            {
                // Execution needs exactly one navigation item, which supplies the target folder
                // below.
                return;
            }

            List<IEntity> entities = new List<IEntity>();
                            List<IExplorerObject> eoList = null;

                            //Get the list of copied objects to link with
            if (CommonApp.Instance.TryGetProperty<List<IExplorerObject>>("ClipboardExplorerObjects", out eoList))
				        {
					        if (eoList != null)
					        {
						        //The clipboard list of explorer objects
						        foreach (IExplorerObject eObj in eoList)
						        {
                        // The cases are tried in order and the first match wins. They are a
                        // directly contained entity, an entity inside a nested explorer object,
                        // and for a File, its FileVersion.
                        if (eObj.ContainedObject is IEntity)
                        {
                            entities.Add((IEntity)eObj.ContainedObject);
                        }
                        else if ((eObj.ContainedObject is IExplorerObject) && (((IExplorerObject)eObj.ContainedObject).ContainedObject is IEntity))
                        {
                            entities.Add(((IExplorerObject)eObj.ContainedObject).ContainedObject as IEntity);
                        }
                        else if (eObj.ContainedObject is File)
                        {
                            entities.Add(((File)eObj.ContainedObject).FileVersion);
								}
							}
						}
					}

					//If we have a list of entityies
					if (entities.Count > 0)
					{
                // Links go to the custom entity only when it is the single view selection and
                // focus is on either the view panel or the focused link grid tab of the custom
                // entity preview. In every other case the navigation folder is the target.
                List<IEntity> linkedEntities = null;

                //Get the view panels selection set
                CustomEntityExplorerObject customEntity = context.ViewSelectionSet.GetSingleSelection() as CustomEntityExplorerObject;
                if (customEntity != null && ( (context.ActiveControl == ExplorerApp.Application.ExplorerForm.ExplorerViewPanel)  ||
                                      (ExplorerApp.Application.ExplorerForm.PreviewControl is CustomEntityPreviewControl &&   			   ((CustomEntityPreviewControl)ExplorerApp.Application.ExplorerForm.PreviewControl).ActiveTabControl is CustomEntityLinkGridControl && ((CustomEntityLinkGridControl)((CustomEntityPreviewControl)ExplorerApp.Application.ExplorerForm.PreviewControl).ActiveTabControl).ContainsFocus)))
                {
                    // After the links are added, the custom entity adds itself to the change list.
                    // Each pasted entity that is also an explorer object is reported there as
                    // well.
                    linkedEntities = RequestWrapper.AddCustomEntityLinksRequestWrapper(customEntity.CustomEntity, entities);
                    customEntity.CustomEntity.AddToUpdateList(context.ChangeList, true);
                    foreach (IEntity entity in entities)
                    {
                        IExplorerObject eo = entity as IExplorerObject;
                        if (eo != null)
                        {
							
                        context.ChangeList.OnUpdate(eo, false);
                    }
                }
                }
                else
                {
                //Get the folder object we pasted into
                DocFolder folderEo = navSelection.Objects[0] as DocFolder;
                // If the navigation item is not a DocFolder, nothing is linked.
                if (folderEo != null)
                {
                    // Only the folder link request runs inside the dispatcher scope; the selection
                    // work after it runs outside that scope.
                    using (new EntityCurrencyChangeDispatcher())
                    {
                        linkedEntities = RequestWrapper.AddFolderLinksRequestWrapper(folderEo.Folder, entities);
                    }

                    //Check to see if anything was linked
                    if (linkedEntities != null && linkedEntities.Count > 0)
                    {
                        // Linked entities are mapped back to explorer objects through
                        // EntityToExplorerObjectService, and any that map to null are skipped.
                        List<IExplorerObject> properSelection = new List<IExplorerObject>();
                        EntityToExplorerObjectService service = CommonApp.Instance.Services.Get<EntityToExplorerObjectService>();

                        if (service != null)
                        {
                            //Get the IExplorerObject version
							foreach (IEntity entity in linkedEntities)
							{
                                IExplorerObject eo = service.GetExplorerObject(entity);
								if (eo != null)
								{
                                    properSelection.Add(eo);
								}
							}

							//Set the selection
							if (properSelection.Count > 0)
							{
								// Only the first mapped object is selected in the view control,
								// even when several were linked.
								ExplorerApp.Instance.ExplorerForm.ViewControl.SetSelection(properSelection[0]);
							}
						}
					}
                }
                }
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Starts invalid and becomes valid as soon as one clipboard object resolves to an
            // entity, using the same three cases as OnExecute.
            Boolean valid = false;
            //Get the list of copied objects to link with
            List<IExplorerObject> eoList = null;
			if (CommonApp.Instance.TryGetProperty<List<IExplorerObject>>("ClipboardExplorerObjects", out eoList))
            {
                if (eoList != null)
                {
					//The clipboard list of explorer objects
					foreach (IExplorerObject eObj in eoList)
					{
                        if (eObj.ContainedObject  is IEntity)
                        {
                            valid = true;
                        }
                        else if ((eObj.ContainedObject is IExplorerObject) && (((IExplorerObject)eObj.ContainedObject).ContainedObject is IEntity))
                        {
							valid = true;
						}
						else if(eObj.ContainedObject is File)
						{
							valid = true;
						}
						//If we found one, just break
						if (valid)
						{
							break;
						}
					}
				}
			}

			// The target check can still clear valid. The first navigation object must be a
			// DocFolder; otherwise the view must have a single CustomEntityExplorerObject
			// selected. An empty or missing navigation selection always disables the command.
			if (context.NavSelectionSet != null && context.NavSelectionSet.Objects.Count > 0)
			{
				if (!(context.NavSelectionSet.Objects[0] is DocFolder))
				{
                    if (context.ViewSelectionSet != null)
                    {
						if (!(context.ViewSelectionSet.GetSingleSelection() is CustomEntityExplorerObject))
						{
							valid = false;
						}
					}
                    else
                    {
                        valid = false;
                    }
				}
			}
			else
			{
				valid = false;
			}
			
			// The command is always visible; only Enabled reflects the checks above.
			commandState.Visible = true;
			commandState.Enabled = valid;
        }
    }
}
