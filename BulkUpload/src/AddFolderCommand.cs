/*
 * When the active wizard page is the gather-data page, this rebuilds the shared load-engine list
 * and then hands the page's selected folder path to the application's data center. The engines are
 * always re-registered before the new path is stored.
 */
namespace BulkUpload
{
    public class AddFolderCommand : Command
    {
        public override void OnExecute(CommandContext context)
        {
            // Any other page casts to null, and the command then does nothing.
            var gatherDataWizardControl = context.ActiveWizardControl as GatherDataControl;
            if (null != gatherDataWizardControl)
            {
                CreateLoadEngines();

                var str = gatherDataWizardControl.SelectedFolderPath;
                var dataCenter = BApp.BApplication.Instance.DataCenter;
                dataCenter.SelectConePath = str;
            }
        }

        private static void CreateLoadEngines()
        {
            // Clearing first stops repeated folder adds from stacking duplicate engines. The
            // Inventor engine goes in first, the AutoCAD engine only when it is available, and the
            // default engine last.
            BulkUpload.Model.LoadEngines.Instance.ClearEngines();
            BulkUpload.Model.LoadEngines.Instance.AddEngine(new BulkUpload.Model.InventorLoadEngine());

            if (BulkUpload.Model.AcadLoadEngine.IsACADEngineAvailable)
            {
                BulkUpload.Model.LoadEngines.Instance.AddEngine(new BulkUpload.Model.AcadLoadEngine());
            }

            BulkUpload.Model.LoadEngines.Instance.AddEngine(new BulkUpload.Model.DefaultLoadEngine());
        }
    }
}
