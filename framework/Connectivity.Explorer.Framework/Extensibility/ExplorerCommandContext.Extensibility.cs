namespace Connectivity.Explorer.Framework
{
    public partial class ExplorerCommandContext
    {
        /// <summary> The main window's current context; isContextMenu tells whether a context menu runs the command. </summary>
        public ExplorerCommandContext(bool isContextMenu)
            : this(Current().ActiveControl, Current().CurrentSelectionSet)
        {
        }

        /// <summary> The selection of the main view. </summary>
        public ExplorerSelectionSet ViewSelectionSet
        {
            get { return CurrentSelectionSet; }
        }

        /// <summary> The object chosen in the navigation pane. </summary>
        public ExplorerSelectionSet NavSelectionSet
        {
            get
            {
                ExplorerForm form = ExplorerApp.Application == null ? null : ExplorerApp.Application.ExplorerForm;
                System.Collections.ArrayList objects = new System.Collections.ArrayList();
                if (form != null && form.CurrentObject != null)
                    objects.Add(form.CurrentObject);
                return new ExplorerSelectionSet(objects);
            }
        }

        /// <summary> The object shown in the detail pane: the single selection of the main view. </summary>
        public ExplorerSelectionSet PreviewSelectionSet
        {
            get
            {
                System.Collections.ArrayList objects = new System.Collections.ArrayList();
                IExplorerObject selected = CurrentSelectionSet.GetSingleSelection();
                if (selected != null)
                    objects.Add(selected);
                return new ExplorerSelectionSet(objects);
            }
        }
    }
}
