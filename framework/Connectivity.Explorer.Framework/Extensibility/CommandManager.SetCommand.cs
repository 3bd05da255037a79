using DevExpress.XtraBars;

namespace Connectivity.Explorer.Framework
{
    public partial class CommandManager
    {
        /// <summary>
        /// Gives a bar item a handler of its own, run with this manager's dynamic context when the
        /// item is clicked; null unbinds the item: it is disabled, so a click runs nothing.
        /// </summary>
        public void SetCommand(BarItem item, ExplorerCommand command)
        {
            item.Tag = command;
            item.Enabled = command != null;
            if (command == null)
                return;
            item.ItemClick += (sender, e) =>
            {
                if (item.Tag != command)
                    return;
                ExplorerCommandContext context = ExplorerCommandContext.Current();
                foreach (System.Collections.Generic.KeyValuePair<string, object> pair in DynamicContext)
                    context.DynamicContext[pair.Key] = pair.Value;
                command.Run(context);
            };
        }
    }
}
