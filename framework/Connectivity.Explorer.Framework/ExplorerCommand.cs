using System.Linq;

namespace Connectivity.Explorer.Framework
{
    /// <summary> A command of the explorer: menus, toolbar buttons and code run it. </summary>
    public abstract class ExplorerCommand
    {
        public struct CommandState
        {
            public bool Enabled;
            public bool Visible;
            public bool Checked;
        }

        public abstract void OnExecute(ExplorerCommandContext context);

        /// <summary> Sets whether the command is enabled, visible and checked. The state comes in hidden and disabled; this base shows and enables the command. </summary>
        public virtual void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Enabled = true;
            commandState.Visible = true;
        }

        /// <summary> Updates the command's state, then runs it, on the main window's current selection. </summary>
        public void Execute()
        {
            ExplorerCommandContext context = ExplorerCommandContext.Current();
            CommandState state = new CommandState();
            OnUpdate(context, ref state);
            Run(context);
        }

        /// <summary> Runs the command in the context, then tells the views what it changed. </summary>
        internal void Run(ExplorerCommandContext context)
        {
            OnExecute(context);
            context.PublishChanges();
        }

        /// <summary>
        /// The command's state for the main window's current selection, as its menus show it: a command that declares the
        /// object types it acts on (AssociatedObjectTypeAttribute) is disabled for a selection that holds none of them (a type
        /// declared for the preview view only counts while the preview is active).
        /// </summary>
        public CommandState GetState()
        {
            ExplorerCommandContext context = ExplorerCommandContext.Current();
            CommandState state = GetState(context);
            AssociatedObjectTypeAttribute[] declared = (AssociatedObjectTypeAttribute[])GetType().GetCustomAttributes(typeof(AssociatedObjectTypeAttribute), true);
            if (declared.Length == 0 || context.CurrentSelectionSet.Objects.Count == 0)
                return state;
            ExplorerForm form = ExplorerApp.Application == null ? null : ExplorerApp.Application.ExplorerForm;
            bool inPreview = form != null && context.ActiveControl != null && form.PreviewTabs.Contains(context.ActiveControl.Control);
            if (!context.CurrentSelectionSet.Objects.Cast<object>().Any(o => declared.Any(a => (inPreview || !a.AppliesToPreviewViewOnly) && a.Type.IsInstanceOfType(o))))
                state.Enabled = false;
            return state;
        }

        /// <summary> The command's state in the context. </summary>
        public CommandState GetState(ExplorerCommandContext context)
        {
            CommandState state = new CommandState();
            OnUpdate(context, ref state);
            return state;
        }
    }
}
