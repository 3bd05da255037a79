using DevExpress.XtraGrid.Views.Grid;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Gives a dialog's grid view the explorer's grid look: no group panel unless asked for. </summary>
    public class GridStyleAdapter
    {
        public GridView View { get; private set; }

        public void Attach(GridView view, bool showGroupPanel)
        {
            View = view;
            view.OptionsView.ShowGroupPanel = showGroupPanel;
        }
    }
}
