/*
 * A tree list that swaps in a view info which highlights uploaded, mapped or flagged rows.
 */
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;

namespace BulkUpload
{
	public class TreeListEx : TreeList
	{
		public TreeListEx()
		{

		}

		protected override TreeListViewInfo CreateViewInfo()
		{
			return new TreeListViewInfoEx(this);
		}
	}
}
