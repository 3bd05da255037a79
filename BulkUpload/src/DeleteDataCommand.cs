/*
 * Removes the selected data from the gather-data page. On any other active wizard page the command
 * does nothing.
 */
namespace BulkUpload
{
    public class DeleteDataCommand : Command
    {
        public override void OnExecute(CommandContext context)
        {
            var gatherDataWizardControl = context.ActiveWizardControl as GatherDataControl;

            if (null != gatherDataWizardControl)
            {
                gatherDataWizardControl.RemoveSelectedData();
            }
        }
    }
}
