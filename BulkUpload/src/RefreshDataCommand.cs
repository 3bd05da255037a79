/*
 * Processes the gather-data page's selected folder again. It does nothing when another page is
 * active or when no folder is selected.
 */
namespace BulkUpload
{
    public class RefreshDataCommand : Command
    {
        public override void OnExecute(CommandContext context)
        {
            var gatherDataWizardControl = context.ActiveWizardControl as GatherDataControl;
            if (null == gatherDataWizardControl)
            {
                return;
            }

            string str = gatherDataWizardControl.SelectedFolderPath;
            if (string.IsNullOrEmpty(str))
            {
                return;
            }

            // The by-reference count starts at zero, and its updated value is not read afterwards.
            int num = 0;
            gatherDataWizardControl.DealWithNewAddedData(str, ref num);
        }
    }
}
