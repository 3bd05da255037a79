using System;
using System.Collections;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// A control's own selection: the objects selected, the active (focused) one among them and
    /// the type of object the control shows when nothing is selected.
    /// </summary>
    public partial class ExplorerSelectionContainer : ExplorerSelectionSet, ISelectionProvider
    {
        public ExplorerSelectionContainer()
            : base(new ArrayList())
        {
        }

        /// <summary> The type of object the control holds. </summary>
        public Type DefaultType { get; set; }

        /// <summary> The focused object of the selection. </summary>
        public object ActiveSelection { get; private set; }

        public ExplorerSelectionSet SelectionSet
        {
            get { return this; }
        }

        public event EventHandler SelectionChanged;

        /// <summary> Adds an object; makeActive makes it the focused one. </summary>
        public void Add(object obj, bool makeActive)
        {
            Objects.Add(obj);
            if (makeActive || ActiveSelection == null)
                ActiveSelection = obj;
            OnSelectionChanged();
        }

        public void Clear()
        {
            Objects.Clear();
            ActiveSelection = null;
            OnSelectionChanged();
        }

        private void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
