using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Shows the properties dialog of the one selected object through the IPropertiesCommandService
    /// that the plug-in of its entity class registers; without one the command is disabled.
    /// </summary>
    public class PropertiesCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            IPropertiesCommandService service = Service(context);
            if (service != null)
                service.OnExecute(context);
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = Service(context) != null;
        }

        private static IPropertiesCommandService Service(ExplorerCommandContext context)
        {
            ExplorerSelectionSet selection = context.CurrentSelectionSet;
            IExplorerObject selected = selection == null || selection.Objects.Count != 1 ? null : selection.Objects[0] as IExplorerObject;
            IEntity entity = selected == null ? null : selected.ContainedObject as IEntity ?? selected as IEntity;
            return entity == null ? null : CommonApp.Instance.Services.Get<IPropertiesCommandService, string>(entity.EntityClassId);
        }
    }
}
