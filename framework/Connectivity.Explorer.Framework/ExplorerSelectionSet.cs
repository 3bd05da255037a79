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

        /// <summary> The selected object when exactly one is selected, else null. </summary>
        public IExplorerObject GetSingleSelection()
        {
            return Objects.Count == 1 ? Objects[0] as IExplorerObject : null;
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
