namespace Connectivity.Explorer.Framework
{
    public abstract partial class ExplorerApp
    {
        /// <summary> Whether a selected object is a design document (by the extension of its name). </summary>
        public static bool HasDesignDocument(ExplorerSelectionSet selection)
        {
            if (selection == null)
                return false;
            foreach (object selected in selection.Objects)
            {
                IExplorerObject explorerObject = selected as IExplorerObject;
                if (explorerObject != null && IsDesiginDocument(explorerObject.Name))
                    return true;
            }
            return false;
        }
    }
}
