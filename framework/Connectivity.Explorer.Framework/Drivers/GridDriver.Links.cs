using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary> How a grid's pinned rows are shown. </summary>
    public enum EPinStyle
    {
        None,
        Pinned
    }

    public abstract partial class DevExpressCustomizer
    {
        /// <summary> How the grid's pinned rows are shown. </summary>
        public EPinStyle PinStyle { get; set; }
    }

    public partial class GridDriver
    {
        /// <summary> The column whose cell opens the row's object when clicked (a link). </summary>
        public string LinkColumn { get; private set; }

        /// <summary> Whether the grid is drawn in the modern style (set with the default theme). </summary>
        public bool UseModernUI { get; set; }

        /// <summary> The object drops on the grid go to. </summary>
        public IExplorerObject DropTarget { get; private set; }

        public void SetLinkColumn(string propertyKey)
        {
            LinkColumn = propertyKey;
        }

        /// <summary> Lets objects be dropped on the grid, for the target object. </summary>
        public void EnableDragDrop(IExplorerObject dropTarget, object dragSource)
        {
            DropTarget = dropTarget;
            m_gridControl.AllowDrop = dropTarget != null;
        }
    }
}
