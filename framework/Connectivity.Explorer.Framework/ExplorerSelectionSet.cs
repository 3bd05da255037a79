using System.Collections;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The explorer objects selected in a control. </summary>
    public class ExplorerSelectionSet
    {
        public ExplorerSelectionSet(ArrayList objects)
        {
            Objects = objects ?? new ArrayList();
        }

        public ArrayList Objects { get; private set; }

        /// <summary> The selected objects (the same list as Objects). </summary>
        public ArrayList Selections
        {
            get { return Objects; }
        }

        /// <summary> Empties the selection. </summary>
        public void Clear()
        {
            Objects.Clear();
        }

        /// <summary> The object a context menu acts on instead of the selection (the row right-clicked); null for none. </summary>
        public object OverrideSelection { get; set; }

        /// <summary> The selected object when exactly one is selected, else null. </summary>
        public IExplorerObject GetSingleSelection()
        {
            return Objects.Count == 1 ? Objects[0] as IExplorerObject : null;
        }

        /// <summary> The selected object when exactly one is selected and it is of the type (or derives from it), else null. </summary>
        public IExplorerObject GetSingleSelection(System.Type type)
        {
            IExplorerObject single = GetSingleSelection();
            return single != null && type.IsInstanceOfType(single) ? single : null;
        }

        /// <summary> Whether every selected object is of one type. </summary>
        public bool IsHomogenous()
        {
            foreach (object obj in Objects)
            {
                if (obj.GetType() != Objects[0].GetType())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
