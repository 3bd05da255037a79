using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using System.Collections;
using System.Web.UI.WebControls;
using DevExpress.XtraPrinting;


using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Common.Windows;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
	/// <summary>
	/// Apply customization settings to tree list control.
	/// </summary>
	public class BomTreeCustomizer : TreeDevExpressCustomizer 
	{
		/// <summary> Decides whether a node is hidden; handled tells that the node was decided. </summary>
		public delegate bool ShouldFilterNodeDelegate(DevExpress.XtraTreeList.Nodes.TreeListNode node, ref bool handled);

		/// <summary> Asked for each node when the tree filters its nodes (the BOM view's on/off row filter). </summary>
		public ShouldFilterNodeDelegate ShouldFilterNodeHandler { get; set; }

		public BomTreeCustomizer(TreeList treeList, string contextName)
			: base(treeList, contextName)
		{
			treeList.FilterNode += (sender, e) =>
			{
				if (ShouldFilterNodeHandler == null)
					return;
				bool handled = e.Handled;
				e.Node.Visible = !ShouldFilterNodeHandler(e.Node, ref handled);
				e.Handled = handled;
			};

			// Falls back to the item property cache only when the base constructor left no
			// provider.
			if (this.m_propertyProvider == null)
			{
				this.m_propertyProvider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemUIObject));
			}
		}

		/// <summary>
		/// This is a custom customizer so we must implement actually applying settings.
		/// </summary>
		protected override void DoApply(UpdateType updateType)
		{
			// Raised before any column is touched, letting listeners prepare for the rebuild;
			// CustomizerApplied follows once the base apply returns.
			if (PreCustomizerApplied != null)
				PreCustomizerApplied(this, new EventArgs());

			base.DoApply (updateType);

			// Before finishing allow the tab view to display user data.
			if (CustomizerApplied != null)
				CustomizerApplied(this, new EventArgs());

		}

		protected override void ApplyIndividualColumn(GridState.GridColumnData colData, ArrayList addedColumns)
		{
			// Saved columns whose property key has no definition are skipped silently instead of
			// being added, so a stale layout still applies its remaining columns.
			if (this.PropertyProvider.Definitions[colData.PropertyKey] == null)
				return; // Property may have been deleted from Vault system since last get def call
			base.ApplyIndividualColumn (colData, addedColumns);
		}

		/// <summary>
		/// Occurs prior to applying any settings.
		/// </summary>
		public event EventHandler PreCustomizerApplied;

		/// <summary>
		/// Occurs after applying all settings.
		/// </summary>
		public event EventHandler CustomizerApplied;
	}
}
