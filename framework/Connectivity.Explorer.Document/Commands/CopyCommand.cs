using System.Linq;
using Connectivity.Common;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The copy command's hook for plug-ins: CopyFileWithBehavior is raised for each file the copy
    /// adds, so a plug-in can add the copy itself with the source file's behaviors.
    /// </summary>
    public partial class CopyCommand : ExplorerCommand
    {
        public static event CopyFileWithBehavior CopyFileWithBehavior;

        /// <summary> Puts the selected objects on the explorer's clipboard, where the paste commands (Paste, Paste as Link) take them. </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            CommonApp.Instance.SetProperty("ClipboardExplorerObjects", context.CurrentSelectionSet.Objects.OfType<IExplorerObject>().ToList());
            CommonApp.Instance.SetProperty(PasteCommand.CheckTypeProperty, CheckType);
        }

        /// <summary> Whether a paste copies the objects or moves them. </summary>
        protected virtual ExplorerObjectClipboard.CheckTypeEnum CheckType
        {
            get { return ExplorerObjectClipboard.CheckTypeEnum.Copy; }
        }

        /// <summary> Enabled when objects are selected. </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = context.CurrentSelectionSet != null && context.CurrentSelectionSet.Objects.Count > 0;
        }

        /// <summary> Raises CopyFileWithBehavior; the file a handler added, or null when none did. </summary>
        public static Connectivity.Services.Document.File OnCopyFileWithBehavior(object sender, CopyFileWithBehaviorEventArgs e)
        {
            Connectivity.Services.Document.File addedFile = null;
            CopyFileWithBehavior?.Invoke(sender, ref addedFile, e);
            return addedFile;
        }
    }
}
