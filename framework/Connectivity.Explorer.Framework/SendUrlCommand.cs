using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// "Copy link": puts the web client's links of the selected objects on the clipboard, for
    /// pasting into a mail or a document. The derived command makes the links of its objects.
    /// </summary>
    public abstract class SendUrlCommand : ExplorerCommand
    {
        /// <summary> The links of the selected objects as text; empty when none of them has one. </summary>
        protected abstract string GenerateEntitiesThinClientURLs(ExplorerSelectionSet sellectionSet);

        public override void OnExecute(ExplorerCommandContext context)
        {
            string urls = context.CurrentSelectionSet == null ? string.Empty : GenerateEntitiesThinClientURLs(context.CurrentSelectionSet);
            if (!string.IsNullOrEmpty(urls))
                Clipboard.SetText(urls);
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = context.CurrentSelectionSet != null && context.CurrentSelectionSet.Objects.Count > 0;
        }
    }
}
