using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
	/// <summary>
	/// This class provides custom tooltips and hyperlinks for cells that link to an associated item.
	/// The tooltip tells the user how to click to reach the associated item.
	/// </summary>
	public class ItemHotCellHandler : Connectivity.Explorer.Framework.IHotCellHandler
	{
		/// <summary>
		/// Creates the Explorer tooltip text for hot/clickable cells (links)
		/// </summary>
		/// <param name="explorerObject">ExplorerObject containing the cell's value</param>
		/// <param name="propDef">The cell's PropertyDefinition, which tells you what kind of column it is.</param>
		/// <param name="currentValue">Value of the cell</param>
		/// <param name="currentToolTip">Current tooltip, which will be appended to if conditions apply.</param>
		/// <returns>Tooltip</returns>
		public string GetHotCellToolTip(Connectivity.Explorer.Framework.IExplorerObject explorerObject, Connectivity.Request.Foundation.Currency.PropertyDefinition propDef, object currentValue, string currentToolTip)
		{
			// add the tooltip if this is the item link cell
			string tooltip = currentToolTip;
			// The column holds a boolean, so its string form is compared against "True"; any other
			// value or null leaves the tooltip unchanged.
			if (propDef.SystemName == "ItemLinked" && currentValue != null && currentValue.ToString() == "True")
			{
				// Appended on a new line so any tooltip text already supplied by other handlers is
				// kept.
				tooltip += "\n" + Connectivity.Explorer.Item.Resource.IDS_CTRL_CLICK_ITEM_MESSAGE;
			}
			return tooltip;
		}

		/// <summary>
		/// Tells the explorer if this is a cell with a hotlink.
		/// </summary>
		/// <param name="row">The row</param>
		/// <param name="propDef">The column</param>
		/// <param name="currentValue">The value</param>
		/// <returns></returns>
		public bool IsHotCell(Connectivity.Explorer.Framework.IExplorerObject row, Connectivity.Request.Foundation.Currency.PropertyDefinition propDef, object currentValue)
		{
			// Uses the same test as GetHotCellToolTip, so a cell shows the link hint exactly when
			// it is clickable.
			bool isHotCell = false;

			// must have the right property definition and a value of "true"
			if (propDef.SystemName == "ItemLinked"
				&& currentValue != null
				&& currentValue.ToString() == "True")
			{
				isHotCell = true;
			}

			return isHotCell;
		}

		/// <summary>
		/// Handle a click on a cell.  It opens the associated item or goes to it.
		/// </summary>
		/// <param name="row">The row</param>
		/// <param name="propDef">The column</param>
		/// <param name="currentValue">The value in the cell</param>
		/// <param name="shiftKeyDown">Whether or not the shiftKey is down.</param>
		public void OnHotCellClicked(Connectivity.Explorer.Framework.IExplorerObject row, Connectivity.Request.Foundation.Currency.PropertyDefinition propDef, object currentValue, bool shiftKeyDown)
		{
			// Shift-click opens the associated item; a plain click navigates to it instead.
			// Neither command is given the row or value, so each works from its own context.
			if (shiftKeyDown)
			{
				OpenAssociatedItemCommand openCommand = new OpenAssociatedItemCommand();
				openCommand.Execute();
			}
			else
			{
				GoToAssociatedItemCommand goToCommand = new GoToAssociatedItemCommand();
				goToCommand.Execute();
			}
		}
	}
}
