/*
 * Sets row appearance for the tree list. After the default styling, any row whose IsUploaded,
 * Mapped or HighlightBackgroundColumn cell equals true gets a highlight appearance.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.ViewInfo.Internal;
using System.Windows.Forms;

namespace BulkUpload
{
	public class TreeListViewInfoEx : TreeListViewInfo
	{
		public TreeListViewInfoEx(TreeList treeList) : base(treeList)
		{

		}

		public override void UpdateRowPaintAppearance(RowInfo ri)
		{
			base.UpdateRowPaintAppearance(ri);

			if ((ri.Node["IsUploaded"] != null && (ri.Node["IsUploaded"].Equals(true))) ||
				(ri.Node["Mapped"] != null && (ri.Node["Mapped"].Equals(true))) ||
				(ri.Node["HighlightBackgroundColumn"] != null && (ri.Node["HighlightBackgroundColumn"].Equals(true))))
			{
				// The tree list's Tag can supply a custom appearance; without one, the shared
				// highlighted-row appearance is used.
				AppearanceObject appearance = (ri.Node.TreeList as Control).Tag as AppearanceObject;

                if (appearance == null)
                    appearance = UILookAndFeel.GetHighlightledRowAppearance();

				ri.SetAppearance(appearance);
			}
		}
	}
}
