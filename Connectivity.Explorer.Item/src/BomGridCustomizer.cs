using System;
using System.Windows.Forms;
using System.Web.UI.WebControls;
using DevExpress.XtraPrinting;

using Connectivity.Explorer.Framework;
using Connectivity.Common.Windows;
using Connectivity.Common;
using Connectivity.Explorer.Item;
using Connectivity.Services.Item;


namespace Connectivity.Explorer.Item
{
	/// <summary>
	/// Apply customization settings for the grid control.
	/// </summary>
	public class BomGridCustomizer : GridDevExpressCustomizer
	{
		public BomGridCustomizer(DevExpress.XtraGrid.GridControl gridControl, string contextName)
			: base(gridControl, contextName)
		{
			// Keeps a provider set by the base constructor and only falls back to the item
			// property cache when none was set.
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
			// Listeners are told only after the base has applied the layout, so they see the final
			// columns.
			base.DoApply (updateType);

			// Before finishing allow the tab view to display user data.
			if (CustomizerApplied != null)
				CustomizerApplied(this, new EventArgs());
		}

		/// <summary>
		/// Event used to signal that the customizer is really finished.
		/// </summary>
		public event EventHandler CustomizerApplied;
	}
}
