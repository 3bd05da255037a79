/*
 * Defines a read-only grid column that shows, for each file version row, a green triangle when
 * that version is the tip version of the tip revision and a white triangle otherwise. The column
 * value is an index into the editor's image list, and the image combo box editor holds one item
 * for each of the two indices.
 */
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Services.Document;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.DocumentPS
{
    public class ReadonlyHistoryColumn : RelationshipGridColumn
    {
        private int TipVersionIconIndex;
        private int NotTipVersionIconIndex;

        public ReadonlyHistoryColumn() :
            base(@"RevFileStatus")
        {
            m_width = 28;
            m_columnHeaderImage = Resource.TriangleWhite_16;

            RepositoryItemImageComboBox statusCombo = new RepositoryItemImageComboBox();

            // Load column editor image list.
            ImageList editorImageList = new ImageList();
            // The list is new, so Images.Add returns 0 for the white triangle and 1 for the green
            // one. These are the indices GetColumnValue returns.
            NotTipVersionIconIndex = editorImageList.Images.Add(Resource.TriangleWhite_16, System.Drawing.Color.Transparent);
            TipVersionIconIndex = editorImageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.TriangleGreen), System.Drawing.Color.Transparent);

            statusCombo.SmallImages = editorImageList;
            statusCombo.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            statusCombo.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(NotTipVersionIconIndex));
            statusCombo.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(TipVersionIconIndex));
            m_columnEditor = statusCombo;
            
            // Use the first image in the list.
            ColumnHeaderImage = editorImageList.Images[0];
        }

        public override object GetColumnValue(Request.Foundation.Currency.IEntity entity)
        {
            FileVersion file = entity as FileVersion;
            if (file == null)
            {
                // Rows that are not file versions get no value and so show no icon.
                return null;
            }

            if (file.RevisionInfo.IsTipVersionOfTipRevision)
            {
                return TipVersionIconIndex;
            }

            return NotTipVersionIconIndex;
        }
        
        /// <summary>
        /// Both overrides return false for every entity, so the column never accepts edits or
        /// reports a changed value.
        /// </summary>
        public override bool IsColumnEditable(Request.Foundation.Currency.IEntity entity)
        {
            return false;
        }

        public override bool IsColumnValueChanged(Request.Foundation.Currency.IEntity entity, object currentUiValue)
        {
            return false;
        }
    }
}
