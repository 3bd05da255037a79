/*
 * Builds a one-row chip for a family search condition, with an optional search icon, a label and a
 * delete button. The constructor gets the label text from the search UI helper and asks the search
 * helper whether to keep the icon. The delete button raises FacetDelete with the chip as sender.
 * Each chip gets a fresh Guid, and equality and hashing use only that Guid, so two chips for the
 * same condition never compare equal.
 */
using System;
using System.Windows.Forms;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.Resources;

namespace Autodesk.Vault.EdmAddIn.Revit.Controls
{

	public partial class FamilyFacetControl : UserControl
	{
		private const int TOPMARGIN = 2;
		private const int LEFTFACETMARGIN = 10;

		public FSSearchCondition SearchCondition { get; private set; }

		public Guid FacetId { get; private set; }

		public FamilyFacetControl(FSSearchCondition searchCondition)
		{
			InitializeComponent();

			SearchCondition = searchCondition;

			FacetId = Guid.NewGuid();

			m_facetLabel.Text = ClassFactory.Resolve<IFamilySearchUIHelper>().GetDisplayText(SearchCondition);
			m_deleteButton.Image = Resources.Resources.cross;
			m_pictureBoxSearch.Image = Resources.Resources.BasicSearchSearched_16;

			// When the condition is not a search-text condition, the icon is disposed, set to zero
			// width and removed from the table.
			if (!ClassFactory.Resolve<IFamilySearchHelper>().IsSearchTextSearchCondition(searchCondition))
			{
				m_pictureBoxSearch.Dispose();
				m_pictureBoxSearch.Width = 0;
				m_tableLayoutPanel.Controls.Remove(m_pictureBoxSearch);
			}

			ToolTip tt = new ToolTip();
			tt.SetToolTip(m_facetLabel, m_facetLabel.Text);
		}

		public event EventHandler FacetDelete;
		private void m_deleteButton_Click(object sender, EventArgs e)
		{
			// With no subscribers, the click does nothing.
			if (FacetDelete != null)
			{
				FacetDelete(this, e);
			}
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			FamilyFacetControl otherAsFamilyFacetControl = obj as FamilyFacetControl;

			// If that failed, then we can't possibly be equal
			if (otherAsFamilyFacetControl == null)
			{
				return false;
			}

			return (otherAsFamilyFacetControl.FacetId.Equals(this.FacetId));
		}

		public override int GetHashCode()
		{
			return this.FacetId.GetHashCode();
		}
	}
}
