using System.Collections.Generic;
using System.Drawing;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Values a control hands by name to the commands of a context menu it shows (its mode, its customizer, ...). </summary>
    public class DynamicCommandContext : Dictionary<string, object>
    {
    }

    public partial class ExplorerContextMenu
    {
        /// <summary> The context the menu's commands run with when the menu was shown for a control's own selection. </summary>
        public ExplorerCommandContext PopupContext { get; private set; }

        /// <summary> Shows the menu at the point for the control's selection and the object clicked on. </summary>
        public void ShowPopup(Point position, ExplorerSelectionSet selectionSet, IExplorerObject selectedObject)
        {
            ShowPopup(position, selectionSet, selectedObject, null);
        }

        /// <summary> As ShowPopup, the commands also being handed the dynamic context's values. </summary>
        public void ShowPopup(Point position, ExplorerSelectionSet selectionSet, IExplorerObject selectedObject, DynamicCommandContext dynamicContext)
        {
            ExplorerCommandContext current = ExplorerCommandContext.Current();
            PopupContext = new ExplorerCommandContext(current.ActiveControl, selectionSet);
            if (dynamicContext != null)
            {
                foreach (KeyValuePair<string, object> pair in dynamicContext)
                    PopupContext.DynamicContext[pair.Key] = pair.Value;
            }
            UpdateItemStates(PopupContext);
            OnPreShowPopup(selectedObject);
            base.ShowPopup(position);
        }

        /// <summary> Shows the menu at the point for the current selection (the context its commands then run with). </summary>
        public new void ShowPopup(Point position)
        {
            UpdateItemStates(PopupContext ?? ExplorerCommandContext.Current());
            base.ShowPopup(position);
        }

        private void UpdateItemStates(ExplorerCommandContext context)
        {
            // The entries of the configuration's commands are shown and enabled as each command's OnUpdate sets for the selection, as on the toolbars.
            foreach (DevExpress.XtraBars.LinkPersistInfo link in LinksPersistInfo)
            {
                if (Configuration != null && (link.Item is DevExpress.XtraBars.BarButtonItem || link.Item is DevExpress.XtraBars.BarSubItem) && Configuration.FindCommand(link.Item.Name) != null)
                    CommandManager.UpdateItemState(link.Item, Configuration, link.Item.Name, context);
            }
        }
    }
}
