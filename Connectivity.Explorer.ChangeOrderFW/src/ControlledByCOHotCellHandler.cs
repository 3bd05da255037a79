/*
 * Marks a grid cell as a clickable hot cell when its property is ControlledByChangeOrder and its
 * value reads as true. It adds a linked-to-change-order line to that cell's tool tip and, on
 * click, runs a go-to-change-order command chosen by the row's type. All three members repeat the
 * same test, so a change to which cells qualify must be made in each of them.
 */
using System;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Item;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class ControlledByCOHotCellHandler : IHotCellHandler
    {
       #region IHotCellHandler Members

        public string GetHotCellToolTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentValue, string currentToolTip)
        {
            string newToolTip = currentToolTip;

            if ((propDef.SystemName == "ControlledByChangeOrder") && 
                (currentValue != null))
            {
                // The comparison ignores case, so a value whose ToString gives "True" or "true"
                // qualifies; a false value leaves the tool tip exactly as it came in.
                if (String.Compare(currentValue.ToString(), Boolean.TrueString, true) == 0)
                {
                    // The link note goes on its own line after whatever tip the caller already
                    // had.
                    newToolTip = newToolTip + System.Environment.NewLine + Resource.FileLinkedToChangeOrderTip;
                }
            }
            return newToolTip;
        }

        public bool IsHotCell(IExplorerObject row, PropertyDefinition propDef, object currentValue)
        {
            bool retVal = false;
            if ((propDef.SystemName == "ControlledByChangeOrder") &&
                (currentValue != null))
            {
                if (String.Compare(currentValue.ToString(), Boolean.TrueString, true) == 0)
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        public void OnHotCellClicked(IExplorerObject row, PropertyDefinition propDef, object currentValue, bool shiftKeyDown)
        {
        	
            if ((propDef.SystemName == "ControlledByChangeOrder") &&
                (currentValue != null))
            {
                if (String.Compare(currentValue.ToString(), Boolean.TrueString, true) == 0)
                {
                	// Item revision rows go to the item-based command and every other row kind to
                	// the file-based one; neither command is given the row.
                	if (row is Connectivity.Explorer.Item.ItemRevisionExplorerObject)
                	{
                		new GoToCOFromItemCommand().Execute();
                	}
                	else
                	{
                		new GoToCOFromFileCommand().Execute();
                	}
                }
            }
                
        }

        #endregion
    }
}
