using System.Collections;

namespace Connectivity.Explorer.Framework
{
    public partial class ExplorerSelectionContainer
    {
        /// <summary> How an added object changes the selection. </summary>
        public enum SelectOption
        {
            /// <summary> The object becomes the whole selection, and the focused one. </summary>
            Replace,
            /// <summary> The object joins the selection. </summary>
            Add,
            /// <summary> The object leaves the selection. </summary>
            Remove,
        }

        public void Add(object obj, SelectOption option)
        {
            switch (option)
            {
                case SelectOption.Replace:
                    Objects.Clear();
                    Objects.Add(obj);
                    ActiveSelection = obj;
                    break;
                case SelectOption.Add:
                    Objects.Add(obj);
                    if (ActiveSelection == null)
                        ActiveSelection = obj;
                    break;
                case SelectOption.Remove:
                    Objects.Remove(obj);
                    if (Equals(ActiveSelection, obj))
                        ActiveSelection = Objects.Count > 0 ? Objects[0] : null;
                    break;
            }
            OnSelectionChanged();
        }

        /// <summary> The selection becomes the given objects (the focused one stays focused when it is among them); one change is reported. </summary>
        public void ProcessChanges(IEnumerable objects)
        {
            Objects.Clear();
            foreach (object obj in objects)
            {
                if (obj != null && !Objects.Contains(obj))
                    Objects.Add(obj);
            }
            if (ActiveSelection == null || !Objects.Contains(ActiveSelection))
                ActiveSelection = Objects.Count > 0 ? Objects[0] : null;
            OnSelectionChanged();
        }
    }
}
