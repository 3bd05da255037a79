using System.Collections.Generic;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Pack and Go of files: the package goes to the send-to service's default destination, which
    /// picks where it goes and sends it on; without one, into a folder the user picks.
    /// </summary>
    public class PackAndGoFilesCommand : PackAndGoCommand
    {
        /// <summary> Whether the selection holds files to pack. </summary>
        protected bool Validate(ExplorerCommandContext context)
        {
            return CommandUtils.GetFileVersionList(context.CurrentSelectionSet).Count > 0;
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            IPackAndGoSendToService service = CommonApp.Instance == null ? null : CommonApp.Instance.Services.Get<IPackAndGoSendToService>();
            IPackAndGoSendToPlugin plugin = service == null ? null : service.DefaultPlugin;
            List<FileVersion> selected = CommandUtils.GetFileVersionList(context.CurrentSelectionSet);
            if (plugin == null || selected.Count == 0)
            {
                base.OnExecute(context);
                return;
            }
            ViewModel.PackAndGoFiles model = new ViewModel.PackAndGoFiles(selected);
            model.CurrentRelationshipConfig = plugin.VaultHierachySettings.RelationshipConfiguration;
            if (!plugin.Configure(model.PackageType, model.DefaultPackageName))
                return;
            model.PackTo(plugin.LocalPath);
            plugin.Deliver();
        }
    }
}
