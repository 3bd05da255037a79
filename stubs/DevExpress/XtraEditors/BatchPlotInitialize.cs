// Stand-in for DevExpress: the group box, text editor settings, grid and grid view take part in a
// form designer's BeginInit/EndInit batch, as the batch-plot dialogs' designer code asks.
using System.ComponentModel;

namespace DevExpress.XtraEditors
{
    public partial class GroupControl : ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public partial class TextEdit
    {
        public partial class RepositoryItemTextEdit : ISupportInitialize
        {
            void ISupportInitialize.BeginInit()
            {
            }

            void ISupportInitialize.EndInit()
            {
            }
        }
    }
}

namespace DevExpress.XtraGrid
{
    public partial class GridControl : ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView : ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
