using System.Collections;
using System.Linq;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document
{
    /// <summary> The explorer node of one kind of custom object, under which its objects are listed. </summary>
    public class CustomEntityMaster : IExplorerObject
    {
        public CustomEntityMaster(CustomEntitySubtype customEntitySubtype)
        {
            CustomEntitySubtype = customEntitySubtype;
        }

        public CustomEntitySubtype CustomEntitySubtype { get; private set; }

        public string Name
        {
            get { return CustomEntitySubtype.DisplayName; }
        }

        public object ContainedObject
        {
            get { return CustomEntitySubtype; }
        }

        public void RefreshState()
        {
        }
    }

    /// <summary>
    /// Deletes the selected custom objects through the extension that owns their kind; objects
    /// of a kind no extension handles are left as they are.
    /// </summary>
    public class DeleteCustomEntityCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            ICustomEntityHandler handler = CommonApp.Instance.Services.Get<ICustomEntityHandler>();
            if (handler == null || context.CurrentSelectionSet == null)
                return;
            var definitions = VaultUtils.Connection.WebServiceManager.CustomEntityService.GetAllCustomEntityDefinitions();
            var kinds = context.CurrentSelectionSet.Objects.OfType<CustomEntityExplorerObject>()
                .Where(o => o.CustomEntity != null)
                .Select(o => definitions.FirstOrDefault(d => d.Id == o.CustomEntity.SubtypeId))
                .Where(d => d != null).Select(d => d.Name).Distinct();
            foreach (string kind in kinds)
                handler.DeleteCustomEntityCommand(kind, context);
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = context.CurrentSelectionSet != null
                && context.CurrentSelectionSet.Objects.OfType<CustomEntityExplorerObject>().Any();
        }
    }

    /// <summary> The node of a kind of custom object cannot be deleted: shown, never enabled. </summary>
    public class DeleteCustomEntityMasterCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = false;
        }
    }
}
