using System;
using Connectivity.Services.Item;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
	/// <summary>
	/// Switches the item dialog from viewing to editing the item it shows.
	/// </summary>
	public class EditFromDialogCommand : ItemRevCommandBase
	{
   
		public EditFromDialogCommand() { }

		public override void OnExecute(ExplorerCommandContext context)
		{
			PerformanceLoggingUtil.LogPerformanceMessage("EditFromDialogCommand_OnExecute_Start");
			if(context.DynamicContext.ContainsKey("EditForm")) 
			{
				EditCreateForm form = context.DynamicContext["EditForm"] as EditCreateForm;
				// Painting is held off while the mode changes; the finally block restores it on
				// every path, including the early return.
				form.SuppressDrawing();
				try
				{
					if (!form.IsInEditMode())
					{
						// Only one item can be in edit mode at a time, so this stops when another
						// item already is.
						if (CheckIfOtherItemIsInEditMode())
						{
							return;
						}
						EnterEditMode(form);
					}
				}
				finally
				{
					form.ResumeDrawing();
					PerformanceLoggingUtil.LogPerformanceMessage("EditFromDialogCommand_OnExecute_Finished");
				}
			}
		}

		public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
		{			
            EditCreateForm form = Connectivity.Explorer.Item.ItemRevCommandBase.GetForm(context);
			
			if(form == null)
			{
				commandState.Visible = false;
				return;				
			}

            // Hidden and disabled while creating or editing, since the dialog is already editable;
            // shown and enabled otherwise.
            if (Connectivity.Explorer.Item.ItemRevCommandBase.IsInCreateContext(context))
			{
				commandState.Enabled = false;
			}
            else if (Connectivity.Explorer.Item.ItemRevCommandBase.IsInEditContext(context))
			{
				commandState.Enabled = false;
			}			
			else 
			{
				commandState.Enabled = true;
				commandState.Visible= true;
				return;
			}
			commandState.Visible = commandState.Enabled;			
		}

        /// <summary>
        /// Swaps the dialog to the shared edit-mode data manager and opens the revision there for
        /// editing.
        /// </summary>
        public void EnterEditMode(EditCreateForm form, bool clearEditItemDataMgrCaches = true)
		{
            ItemDataMgr itemDataMgr = form.ExplorerDataModel as ItemDataMgr;
            ItemRevision itemRevision = itemDataMgr.GetTargetItemRevision();
            // The original manager is kept so the dialog can be pointed back at it if entering
            // edit mode fails.
            long oldMasterId = itemDataMgr.TargetItemIterationId;
			ItemDataMgr dataMgr = ItemDataMgr.EditModeInstance;
            // assign the divert our explorer data model to edit mode.  dataMgr.EditItemRevision clones input
            form.ExplorerDataModel = dataMgr;

            if (clearEditItemDataMgrCaches)
            {
                // these should be cleand already by enter edit mode logic, but we will be aggressive here and clear so 
                // we do not hit a old cached item.
                dataMgr.Clear();
                dataMgr.ClearEditModeCaches();
            }
            ItemRevision result = null;
            try
            {
                result = dataMgr.EditItemRevision(itemRevision, true);
                // A null result means editing did not start; the dialog is pointed back at the
                // original manager and stays in view mode.
                if (result != null)
                {
                    form.EnterEditMode(new ItemRevisionExplorerObject(result));
                }
                else
                {
                    form.ExplorerDataModel = itemDataMgr;
                }
            }
		    catch (Exception ex)
		    {
		        // If the failure came before the form reached edit mode, the view data model is
		        // restored so the dialog does not keep the empty edit manager.
		        if (form.Mode != ComponentMode.EDIT_MODE)
		        {
		            form.ExplorerDataModel = itemDataMgr;
		        }
                ItemRestrictionUtility.HandleException(ex, 2L);
            }
            
		}
	}
}
