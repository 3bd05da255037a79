/*
 * Sets the look of the add-in's sync toggle on the Revit ribbon from a single on/off flag.
 * GetButtonData picks the image, caption, tooltip and long description from resources for that
 * flag. UpdateSyncButtonData writes these onto a PushButtonData before the button exists.
 * UpdateSyncButton finds the live PushButton through the ribbon tab and the settings panel, then
 * writes the same values plus the enabled state onto it.
 */
using System.Linq;
using System.Windows.Media;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Autodesk.Vault.EdmAddInSDK.Resources.Utils;
using Autodesk.Vault.EdmAddInSDK.Resources;

namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    [ActiveClass(typeof(ISyncToggleHelper))]
    public class SyncToggleHelper : ISyncToggleHelper
    {
        // Private variable
        private ILogger _logger;

        public SyncToggleHelper(ILogger logger)
        {
            // Assign variable for logging
            _logger = logger;
        }

        public void UpdateSyncButton(bool buttonStatus, UIControlledApplication application, bool buttonEnabled = true)
        {
            // Panels are looked up on the add-in's own ribbon tab by its resource name, and that
            // list is what the panel search below works over.
            var ribbonPanels = application.GetRibbonPanels(Autodesk.Vault.EdmAddInSDK.Resources.Resources.RibbonTabName);

            UpdateSyncButtonOnPanel(buttonStatus, ribbonPanels, buttonEnabled);
        }

        public void UpdateSyncButtonOnPanel(bool buttonStatus, System.Collections.Generic.List<RibbonPanel> panelList, bool buttonEnabled = true)
        {
            // Each lookup step gives up silently. With no panel list, no settings panel, or no
            // PushButton named SyncToggleButton, nothing changes and no error is raised.
            if (panelList != null)
            {
                var settingsPanel = panelList.Where(x => x.Name == Resources.Resources.RibbonPanelSettings).FirstOrDefault();
                if (settingsPanel != null)
                {
                    // The item is matched by Name, which must equal the name given when the button
                    // was created. The as-cast yields null for an item of another type, which is
                    // then treated like a missing button.
                    var syncButton = settingsPanel.GetItems().Where(x => x.Name == "SyncToggleButton").FirstOrDefault() as PushButton;
                    if (syncButton != null)
                    {
                        UpdateSyncButtonObject(buttonStatus, syncButton, buttonEnabled);
                    }
                }
            }
        }

        public void UpdateSyncButtonData(bool buttonStatus, PushButtonData toggleButtonData, bool buttonEnabled = true)
        {
            ImageSource imageSource;

            string tooltipString = "";
            string longDescription = "";
            string buttonText = "";

            // The three strings start empty only so they can be passed by ref, and GetButtonData
            // overwrites all three on either branch.
            imageSource = GetButtonData(buttonStatus, ref tooltipString, ref longDescription, ref buttonText);

            if (toggleButtonData != null)
            {
                toggleButtonData.Text = buttonText;
                toggleButtonData.LargeImage = imageSource;
                toggleButtonData.ToolTip = tooltipString;
                toggleButtonData.LongDescription = longDescription;
                // Revit will ask the command's own class whether the button is available, so that
                // class must provide the availability check as well.
                toggleButtonData.AvailabilityClassName = toggleButtonData.ClassName;
            }
        }

        // Update Button Object
        private void UpdateSyncButtonObject(bool buttonStatus, PushButton toggleButton, bool buttonEnabled = true)
        {
            ImageSource imageSource;

            string tooltipString = "";
            string longDescription = "";
            string buttonText = "";

            imageSource = GetButtonData(buttonStatus, ref tooltipString, ref longDescription, ref buttonText);

            if (toggleButton != null)
            {
                toggleButton.ItemText = buttonText;
                toggleButton.LargeImage = imageSource;
                toggleButton.ToolTip = tooltipString;
                toggleButton.LongDescription = longDescription;                
                // Only the live button takes the enabled flag. With the default of true, a button
                // that was disabled earlier becomes enabled again.
                toggleButton.Enabled = buttonEnabled;
			}
        }

        /// <summary>
        /// Returns the image and fills the three text outputs. True selects the sync image and the
        /// ON strings, false selects the No_Sync image and the OFF strings. A new bitmap source is
        /// built from the resource on each call.
        /// </summary>
        private ImageSource GetButtonData(bool buttonStatus, ref string tooltip, ref string longDescription, ref string buttonText)
        {
			ImageSource imageSource;
			if (buttonStatus)
            {
				imageSource = ImageUtils.CreateBitmapSourceFromBitmap(Resources.Resources.sync);
				buttonText = Resources.Resources.SyncRibbonBarTextON;
                tooltip = Resources.Resources.SyncToolTipON;
                longDescription = Resources.Resources.SyncLongDescriptionON;
            }
            else
            {
				imageSource = ImageUtils.CreateBitmapSourceFromBitmap(Resources.Resources.No_Sync);
				buttonText = Resources.Resources.SyncRibbonBarTextOFF;
                tooltip = Resources.Resources.SyncToolTipOFF;
                longDescription = Resources.Resources.SyncLongDescriptionOFF;
            }

            return imageSource;
        }
    }
}
