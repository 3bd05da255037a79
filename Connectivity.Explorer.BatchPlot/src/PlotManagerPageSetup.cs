/*
 * Shows and edits one page's plot setup in a DevExpress user control: device, paper size,
 * orientation, color, scale and page setup status. It raises PageSettingChanged after an edit.
 * Assigning Page clears the cached print handler and calls Populate. Populate fills each combo box
 * from the page and from the handler's capabilities, with two flags set so the selection events
 * this causes neither mark the setup custom nor raise the event. The device, size, orientation,
 * color and scale handlers write the chosen value into the page, switch a named setup to custom,
 * record which field changed and raise the event. When SelectedPages holds more than one page, the
 * QueryPopUp handlers rebuild a combo's items from what every selected page's handler supports, or
 * cancel the popup.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Connectivity.Common.BatchPlot;
using DevExpress.XtraEditors.Controls;

#endregion

namespace Connectivity.Explorer.BatchPlot
{
    /// <summary>
    /// Every field reads from and writes to one current page, m_page. SelectedPages is consulted
    /// only by the QueryPopUp handlers to narrow the choices when several pages are selected.
    /// </summary>
    public class PlotManagerPageSetup : System.Windows.Forms.UserControl
    {
        #region constructors

        /// <summary>
        /// The designer controls are built first, then Init runs while m_page is still null, so
        /// every item list is filled once and every combo box starts empty and disabled.
        /// </summary>
        public PlotManagerPageSetup()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // When Initialize items, don't trigger SetupChanged event.
            Init();
        }

        #endregion

        #region Public Property

        /// <summary>
        /// Gets or sets the selected page.
        /// </summary>
        /// <value>The selected page.</value>
        [Browsable(false)]
        public Page Page
        {
            get
            {
                return m_page;
            }
            set
            {
                m_page = value;
                // Replacing the page drops the cached handler, so the next read of PrinterHandler
                // resolves one for the new page.
                m_printHandlerCache = null;
                // Passes false so the item lists built in Init are reused; only the printer list
                // is rebuilt, because Populate always refreshes it.
                Populate(false);
            }
        }

        /// <summary>
        /// Gets or sets the selected pages.
        /// </summary>
        /// <value>The selected pages.</value>
        [Browsable(false)]
        public List<Page> SelectedPages
        {
            get
            {
                // Creates an empty list on first read, so this getter never returns null, even
                // after null was assigned through the setter.
                if (m_pages == null)
                {
                    m_pages = new List<Page>();
                }

                return m_pages;
            }

            set
            {
                m_pages = value;
            }
        }

        /// <summary>
        /// Gets the page setup changed type.
        /// </summary>
        /// <value>The changed type.</value>
        public PageSetUpChangedTypes GetPageSetUpChangedType
        {
            get
            {
                // Holds the field named by the latest combo handler that raised
                // PageSettingChanged. Handlers set it before raising, so a subscriber reads the
                // current change inside its event handler. It starts as PlotSize.
                return m_changedType;
            }
        }

        #region private properties

        private IPrintHandler PrinterHandler
        {
            get
            {
                // Resolves the handler lazily for the current page and keeps it until Page is
                // reassigned. With no page it stays null, which is why GetEnableState tests m_page
                // first. The cast requires the page to be a VaultPage.
                if (m_printHandlerCache == null && m_page != null)
                {
                    m_printHandlerCache = UIUtil.GetPrinterHandler((VaultPage)m_page);
                }

                return m_printHandlerCache;
            }
        }

        #endregion

        #endregion

        #region public Properties

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="PlotManagerPageSetup"/> is editable.
        /// </summary>
        /// <value><c>true</c> if editable; otherwise, <c>false</c>.</value>
        [Browsable(true)]
        [Localizable(true)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Editable
        {
            get
            {
                return m_editable;
            }
            set
            {
                m_editable = value;
            }
        }

        #endregion

        #region private methods

        private void SetFormFont()
        {
            // Applies the system icon title font to the shared style controller, so every combo
            // box that uses it, and its drop-down list, follow that font.
            Font font = Connectivity.Common.SystemFonts.IconTitleFont;
            m_styleController.Appearance.Font = font;
            m_styleController.AppearanceDropDown.Font = font;
        }

        /// <summary>
        /// Populates the paper sizes.
        /// </summary>
        private void PopulatePapersizes(bool refresh)
        {
            // Computed once because it decides both whether the size list is filled and whether
            // the combo box is enabled.
            bool useExtraDevice = UIUtil.UseExtraDevice(m_page);
            if (refresh)
            {
                // BeginUpdate and EndUpdate bracket the clear and refill so the editor updates
                // once.
                m_sizeComboBoxEdit.Properties.Items.BeginUpdate();
                m_sizeComboBoxEdit.Properties.Items.Clear();

                // Can't get size from extra device and those size cannot be set to AcPlot
                if (m_page != null && !useExtraDevice)
                {
                    m_sizeComboBoxEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(PrinterUtil.GetSupportedPaperSizes(m_page.Device)));
                }

                m_sizeComboBoxEdit.Properties.Items.EndUpdate();
            }

            if (m_page != null && m_page.Size != null && !useExtraDevice)
            {
                // The page's size is set both as NullText and as the selection, so its text stays
                // visible even when it matches none of the listed sizes.
                m_sizeComboBoxEdit.Properties.NullText = m_page.Size.ToString();
                m_sizeComboBoxEdit.EditValue = m_page.Size;
            }
            else
            {
                // With no page, no size or an extra device, the selection and the NullText are
                // both cleared, so the box shows nothing.
                m_sizeComboBoxEdit.Properties.NullText = string.Empty;
                m_sizeComboBoxEdit.SelectedIndex = -1;
            }

            // Disabled when the handler cannot set plot size or the page uses an extra device,
            // which matches the empty list built above.
            m_sizeComboBoxEdit.Enabled = GetEnableState(PrintHandlerCapabilities.CanSetPlotSize) && !useExtraDevice;
        }

        /// <summary>
        /// Populates the printers.
        /// </summary>
        private void PopulatePrinters(bool refresh)
        {
            if (refresh)
            {
                m_deviceComboBoxEdit.Properties.Items.BeginUpdate();
                m_deviceComboBoxEdit.Properties.Items.Clear();

                // Add printer MRU first, then extra allowed device 
                m_deviceComboBoxEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(PrinterUtil.InstalledPrinters));

                // Extra devices come from the current page's handler, so they are listed only once
                // a page is set; during Init the list holds installed printers alone.
                if (PrinterHandler != null)
                {
                    List<string> extraDevices = PrinterHandler.GetExtraDevices();

                    if (extraDevices != null && extraDevices.Count > 0)
                    {
                        m_deviceComboBoxEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(extraDevices));
                    }
                }

                m_deviceComboBoxEdit.Properties.Items.EndUpdate();
            }

            // For invalid device set by user, set NullText to device, so don't show any
            // device in combobox at the first time level 
            if (m_page != null && !Connectivity.Common.StringUtils.IsNullOrEmpty(m_page.Device))
            {
                m_deviceComboBoxEdit.Properties.NullText = m_page.Device;
                m_deviceComboBoxEdit.EditValue = m_page.Device;
            }
            else
            {
                m_deviceComboBoxEdit.Properties.NullText = string.Empty;
                m_deviceComboBoxEdit.SelectedIndex = -1;
            }

            // Enabled only with a page whose handler supports CanSetDevice.
            m_deviceComboBoxEdit.Enabled = GetEnableState(PrintHandlerCapabilities.CanSetDevice);
        }

        /// <summary>
        /// Populates the orientation.
        /// </summary>
        private void PopulateOrientation(bool refresh)
        {
            if (refresh)
            {
                m_orientationComboBoxEdit.Properties.Items.BeginUpdate();
                // Items are appended without Clear, so a second refresh would list each
                // orientation twice; only Init passes true.
                m_orientationComboBoxEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(typeof(PageSetup.SetupOrientation)));
                m_orientationComboBoxEdit.Properties.Items.EndUpdate();
            }

            // Set null text for combobox
            if (m_page != null)
            {
                // NullText carries the localized description of the page's orientation, so that
                // text is shown even when EditValue matches no item.
                string nullText = LocalizedDescriptionAttribute.GetDescription(m_page.Setup.Orientation);
                m_orientationComboBoxEdit.Properties.NullText = nullText;

                m_orientationComboBoxEdit.EditValue = m_page.Setup.Orientation;
            }
            else
            {
                m_orientationComboBoxEdit.Properties.NullText = string.Empty;
                m_orientationComboBoxEdit.SelectedIndex = -1;
            }

            m_orientationComboBoxEdit.Enabled = GetEnableState(PrintHandlerCapabilities.CanSetOrientation);
        }

        /// <summary>
        /// Populates the scale combobox.
        /// </summary>
        private void PopulateScale(bool refresh)
        {
            if (refresh)
            {
                // m_scaleItems caches one item per SetupScale value. The combo box's own list is
                // rebuilt from this cache on every call that has a page, because the filter
                // depends on the current handler.
                m_scaleItems.Clear();
                m_scaleItems.AddRange(UIUtil.CreateComboBoxItemList(typeof(PageSetup.SetupScale)));
            }

            if (m_page != null)
            {
                m_scaleComboBoxEdit.Properties.Items.BeginUpdate();
                m_scaleComboBoxEdit.Properties.Items.Clear();

                foreach (ImageComboBoxItem comboBoxItem in m_scaleItems)
                {
                    // Fit and Max are always offered; every other scale value is offered only when
                    // the handler can set a specific scale.
                    if ((PageSetup.SetupScale)comboBoxItem.Value == PageSetup.SetupScale.Fit ||
                        (PageSetup.SetupScale)comboBoxItem.Value == PageSetup.SetupScale.Max)
                    {
                        m_scaleComboBoxEdit.Properties.Items.Add(comboBoxItem);
                    }
                    else if (PrinterHandler.Supports(PrintHandlerCapabilities.CanSetScaleToSpecificValue))
                    {
                        m_scaleComboBoxEdit.Properties.Items.Add(comboBoxItem);
                    }
                }

                m_scaleComboBoxEdit.Properties.Items.EndUpdate();

                string desc = LocalizedDescriptionAttribute.GetDescription(m_page.Setup.Scale);
                m_scaleComboBoxEdit.Properties.NullText = desc;
                m_scaleComboBoxEdit.EditValue = m_page.Setup.Scale;

                // The spin editor is visible only for Percentage. Changing Visible runs
                // OnScalePencentageVisibleChanged, which resizes the scale combo box.
                m_scalePercentageSpinEdit.Visible = m_page.Setup.Scale == PageSetup.SetupScale.Percentage;
                if (m_scalePercentageSpinEdit.Visible)
                {
                    // ScalePercentage is stored as a fraction and shown as a percent, so 0.75 is
                    // shown as 75.
                    m_scalePercentageSpinEdit.Value = (decimal)m_page.Setup.ScalePercentage * 100;
                }
            }
            else
            {
                m_scaleComboBoxEdit.Properties.NullText = string.Empty;
                m_scaleComboBoxEdit.SelectedIndex = -1;

                m_scalePercentageSpinEdit.Visible = false;
            }

            m_scaleComboBoxEdit.Enabled = GetEnableState(PrintHandlerCapabilities.CanSetScale);

            // The spin editor's enabled state follows CanSetScaleToSpecificValue alone, separately
            // from the combo box's CanSetScale.
            m_scalePercentageSpinEdit.Enabled = GetEnableState(PrintHandlerCapabilities.CanSetScaleToSpecificValue);
        }

        /// <summary>
        /// Populates the color combobox.
        /// </summary>
        private void PopulateColor(bool refresh)
        {
            if (refresh)
            {
                // m_colorItems keeps one item per fixed color choice, keyed by its value, so this
                // method and m_colorComboBoxEdit_QueryPopUp can add them selectively.
                m_colorItems.Clear();
                m_colorItems.Add(PageSetup.SetupColor.Color,
                                 new ImageComboBoxItem(LocalizedDescriptionAttribute.GetDescription(PageSetup.SetupColor.Color),
                                                       PageSetup.SetupColor.Color));
                m_colorItems.Add(PageSetup.SetupColor.Grayscale,
                                 new ImageComboBoxItem(LocalizedDescriptionAttribute.GetDescription(PageSetup.SetupColor.Grayscale),
                                                       PageSetup.SetupColor.Grayscale));
                m_colorItems.Add(PageSetup.SetupColor.Monochrome,
                                 new ImageComboBoxItem(LocalizedDescriptionAttribute.GetDescription(PageSetup.SetupColor.Monochrome),
                                                       PageSetup.SetupColor.Monochrome));
            }

            if (m_page != null)
            {
                m_colorComboBoxEdit.Properties.Items.BeginUpdate();
                m_colorComboBoxEdit.Properties.Items.Clear();

                // Color is always offered. Grayscale and monochrome follow the handler's
                // capabilities, and plot style names are appended as plain string items.
                m_colorComboBoxEdit.Properties.Items.Add(m_colorItems[PageSetup.SetupColor.Color]);

                if (PrinterHandler.Supports(PrintHandlerCapabilities.CanSetColorToGrayscale))
                {
                    m_colorComboBoxEdit.Properties.Items.Add(m_colorItems[PageSetup.SetupColor.Grayscale]);
                }

                if (PrinterHandler.Supports(PrintHandlerCapabilities.CanSetColorToMonochrom))
                {
                    m_colorComboBoxEdit.Properties.Items.Add(m_colorItems[PageSetup.SetupColor.Monochrome]);
                }

                List<string> plotStyles = PrinterHandler.GetPlotStyles();
                
                if (plotStyles != null)
                {
                    m_colorComboBoxEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(plotStyles));
                }

                if (m_page.Setup.Color == PageSetup.SetupColor.PlotStyle)
                {
                    // For a plot style the editor value is the style name string, matching one of
                    // the string items added above. OnColorChanged tells the two kinds apart by
                    // whether the value is a SetupColor.
                    m_colorComboBoxEdit.EditValue = m_page.Setup.PlotStyle;
                }
                else
                {
                    string desc = LocalizedDescriptionAttribute.GetDescription(m_page.Setup.Color);
                    m_colorComboBoxEdit.Properties.NullText = desc;
                    m_colorComboBoxEdit.EditValue = m_page.Setup.Color;
                }
                m_colorComboBoxEdit.Properties.Items.EndUpdate();
            }
            else
            {
                m_colorComboBoxEdit.Properties.NullText = string.Empty;
                m_colorComboBoxEdit.SelectedIndex = -1;
            }

            // Enabled only with a page whose handler supports CanSetColorDepend.
            m_colorComboBoxEdit.Enabled = GetEnableState(PrintHandlerCapabilities.CanSetColorDepend);
        }

        /// <summary>
        /// Populates the page setup.
        /// </summary>
        private void PopulatePageSetupSettings(bool refresh)
        {
            if (refresh)
            {
                m_pageSetupComboBoxEdit.Properties.Items.BeginUpdate();
                // Appended without Clear, like the orientation list; only Init passes true.
                m_pageSetupComboBoxEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(typeof(PageSetup.SetupStatus)));
                m_pageSetupComboBoxEdit.Properties.Items.EndUpdate();
            }

            if (m_page != null)
            {
                // Enabled whenever a page exists, with no capability check. Setting EditValue to
                // the page's own status makes OnPageSettingStatusChanged return early.
                m_pageSetupComboBoxEdit.Enabled = true;
                m_pageSetupComboBoxEdit.EditValue = m_page.Setup.Status;
            }
            else
            {
                m_pageSetupComboBoxEdit.SelectedIndex = -1;
                m_pageSetupComboBoxEdit.Enabled = false;
            }
        }

        private void Init()
        {
            // Populate(true) builds every item list once. The PrinterChanged subscription made
            // here is removed again in Dispose.
            Populate(true);
            SetFormFont();

            PrinterUtil.PrinterChanged += new EventHandler<EventArgs>(OnPrinterChanged);
        }

        private void OnPrinterChanged(object sender, EventArgs e)
        {
            // Rebuilds only the printer list when PrinterUtil reports a printer change; the other
            // fields keep their contents.
            PopulatePrinters(true);
        }

        /// <summary>
        /// Populate UI items
        /// </summary>
        private void Populate(bool refresh)
        {
            // Cursor for populating
            BeginPageSettingStatusChanging();
            // The status flag stops SetPageSetupStatusToCustom from turning a named setup into a
            // custom one, and m_populating stops OnPageSettingChanged from raising the event,
            // while the EditValue assignments below run the selection handlers.
            BeginPopulate();
            // Status comes first, and the device comes before the paper size, because the size
            // list is taken from the page's device.
            PopulatePageSetupSettings(refresh);
            // Always true: the printer list is rebuilt on every populate so its extra devices
            // follow the current page's handler.
            PopulatePrinters(true);
            PopulatePapersizes(refresh);
            PopulateOrientation(refresh);
            PopulateColor(refresh);
            PopulateScale(refresh);
            EndPopulate();
            EndPageSettingStatusChanging();
        }

        #region event handlers

        /// <summary>
        /// Called when [page setting changed].
        /// </summary>
        private void OnPageSettingChanged()
        {
            // No event is raised while m_populating is set or when there are no subscribers.
            if (PageSettingChanged != null && !m_populating)
            {
                PageSettingChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Gets the state of the enable.
        /// </summary>
        /// <param name="cap">The cap.</param>
        private bool GetEnableState(PrintHandlerCapabilities cap)
        {
            // Short-circuits on a null page, so PrinterHandler is not resolved and every
            // capability reads as unsupported.
            return m_page != null && PrinterHandler.Supports(cap);
        }

        #region populating

        private void BeginPopulate()
        {
            // Shows the wait cursor and sets the flag that OnPageSettingChanged checks.
            // EndPopulate clears the flag and restores the arrow cursor.
            lock (this)
            {
                // Cursor for populating
                Cursor.Current = Cursors.WaitCursor;
                m_populating = true;
            }
        }

        private void EndPopulate()
        {
            lock (this)
            {
                m_populating = false;
                Cursor.Current = Cursors.Arrow;
            }
        }

        #endregion

        #region change page setting status

        private void BeginPageSettingStatusChanging()
        {
            // Works the same way for the flag checked by SetPageSetupStatusToCustom. Populate sets
            // both flags, while OnDeviceChanged sets only m_populating.
            lock (this)
            {
                // Cursor for populating
                Cursor.Current = Cursors.WaitCursor;
                m_pageSettingStatusChanging = true;
            }
        }

        private void EndPageSettingStatusChanging()
        {
            lock (this)
            {
                m_pageSettingStatusChanging = false;
                Cursor.Current = Cursors.Arrow;
            }
        }

        #endregion

        private void SetPageSetupStatusToCustom()
        {
            // Requires a non-null m_page. A user edit to any field of a named page setup turns it
            // into a custom setup and shows that in the status combo box. If that assignment runs
            // OnPageSettingStatusChanged, the handler returns early because the page already holds
            // the new status.
            if (m_page.PageSetupStatus == PageSetup.SetupStatus.UseNamedPageSetup &&
                !m_pageSettingStatusChanging)
            {
                m_page.PageSetupStatus = PageSetup.SetupStatus.CustomPageSetup;
                m_pageSetupComboBoxEdit.EditValue = PageSetup.SetupStatus.CustomPageSetup;
            }
        }

        #endregion

        protected override void OnSystemColorsChanged(EventArgs e)
        {
            // Re-applies the system font whenever system colors are reported as changed.
            base.OnSystemColorsChanged(e);
            SetFormFont();
        }

        #endregion

        #region ui event handler

        private void OnPageSettingStatusChanged(object sender, EventArgs e)
        {
            // Ignores a cleared selection and a value equal to the page's status, which covers the
            // assignments made by Populate and SetPageSetupStatusToCustom.
            if (m_pageSetupComboBoxEdit.SelectedIndex == -1 ||
                m_page.PageSetupStatus == (PageSetup.SetupStatus)m_pageSetupComboBoxEdit.EditValue)
            {
                return;
            }

            m_page.PageSetupStatus = (PageSetup.SetupStatus)m_pageSetupComboBoxEdit.EditValue;
            // Reloads every field so each one shows the page's values under the new status;
            // PageSetup is reported after that.
            Populate(false);

            m_changedType = PageSetUpChangedTypes.PageSetup;
            OnPageSettingChanged();
        }

        private void OnDeviceChanged(object sender, EventArgs e)
        {
            // There is no same-value check here, so reselecting the same device still rebuilds the
            // paper sizes and reports Device.
            if (m_deviceComboBoxEdit.SelectedIndex == -1)
            {
                return;
            }

            // m_populating is set so that the size selection made by PopulatePapersizes does not
            // report PlotSize before Device is reported.
            BeginPopulate();

            SetPageSetupStatusToCustom();

            m_page.Device = (string)m_deviceComboBoxEdit.EditValue;
            // The size list is rebuilt because each device supplies its own supported sizes.
            PopulatePapersizes(true);

            EndPopulate();

            m_changedType = PageSetUpChangedTypes.Device;
            OnPageSettingChanged();
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            if (m_deviceComboBoxEdit.SelectedIndex == -1 ||
                m_page.Size == (PaperSize)m_sizeComboBoxEdit.EditValue)
            {
                return;
            }

            // To avoid changing to default paper size from a user-defined paper size
            // when users do display updating (i.e. changing format)
            if (m_sizeComboBoxEdit.SelectedItem != null)
            {
                SetPageSetupStatusToCustom();

                // The page's size is replaced only when an actual list item is selected.
                PaperSize size = (PaperSize)m_sizeComboBoxEdit.EditValue;
                ((VaultPage)m_page).SetPaperSize(size, false);
            }

            // PlotSize is reported even when no item was selected and the page size was left
            // unchanged.
            m_changedType = PageSetUpChangedTypes.PlotSize;
            OnPageSettingChanged();
        }

        private void OnOrientationChanged(object sender, EventArgs e)
        {
            // Skips a cleared selection and an unchanged value, so the assignment made by
            // PopulateOrientation changes nothing.
            if (m_orientationComboBoxEdit.SelectedIndex == -1 ||
                m_page.Setup.Orientation == (PageSetup.SetupOrientation)m_orientationComboBoxEdit.EditValue)
            {
                return;
            }

            SetPageSetupStatusToCustom();
            m_page.Setup.Orientation = (PageSetup.SetupOrientation)m_orientationComboBoxEdit.EditValue;

            m_changedType = PageSetUpChangedTypes.Orientation;
            // Notify pageset changed to continue to update other UIs
            OnPageSettingChanged();
        }

        private void OnColorChanged(object sender, EventArgs e)
        {
            // There is no same-value check, so reselecting the current color can still mark a
            // named setup custom and report Color.
            if (m_colorComboBoxEdit.SelectedIndex == -1)
            {
                return;
            }

            SetPageSetupStatusToCustom();
            // Fixed choices arrive as SetupColor values. Any other value is a plot style name from
            // the string items, stored as Color = PlotStyle together with that name.
            if (m_colorComboBoxEdit.EditValue is PageSetup.SetupColor)
            {
                m_page.Setup.Color = (PageSetup.SetupColor)m_colorComboBoxEdit.EditValue;
            }
            else // For other color options
            {
                m_page.Setup.Color = PageSetup.SetupColor.PlotStyle;
                m_page.Setup.PlotStyle = m_colorComboBoxEdit.EditValue.ToString();
            }

            m_changedType = PageSetUpChangedTypes.Color;
            OnPageSettingChanged();
        }

        private void OnScaleChanged(object sender, EventArgs e)
        {
            // Skips a cleared selection and an unchanged value, so the assignment made by
            // PopulateScale changes nothing.
            if (m_scaleComboBoxEdit.SelectedIndex == -1 ||
                m_page.Setup.Scale == (PageSetup.SetupScale)m_scaleComboBoxEdit.EditValue)
            {
                return;
            }

            SetPageSetupStatusToCustom();
            m_page.Setup.Scale = (PageSetup.SetupScale)m_scaleComboBoxEdit.EditValue;
            // Runs after the page holds the new scale, so the spin editor becomes visible only
            // when Percentage was chosen and the list is filtered again.
            PopulateScale(false);
            
            m_changedType = PageSetUpChangedTypes.Scale;
            OnPageSettingChanged();
        }

        private void OnScalePencentageVisibleChanged(object sender, EventArgs e)
        {
            // Change widths of scale and percentage
            if (m_scalePercentageSpinEdit.Visible)
            {
                // Shrinks the scale combo box so that it, the spin editor and their margins
                // together span the color combo box's width. With a 200 wide color box, a 60 wide
                // spin editor and margins of 3 and 3, the combo box becomes 200 - (60 + 3 + 3) =
                // 134.
                m_scaleComboBoxEdit.Width = m_colorComboBoxEdit.Width - (m_scalePercentageSpinEdit.Width + m_scalePercentageSpinEdit.Margin.Left + m_scaleComboBoxEdit.Margin.Right);
                
                if (m_page != null)
                {
                    // Reloads the percent from the page each time the editor is shown.
                    m_scalePercentageSpinEdit.Value = (decimal)m_page.Setup.ScalePercentage * 100;
                }
            }
            else
            {
                m_scaleComboBoxEdit.Width = m_colorComboBoxEdit.Width;
            }
        }

        private void OnPercentageValueChanged(object sender, EventArgs e)
        {
            if (m_page == null)
            {
                return;
            }

            // Converts the percent back to the stored fraction, so 150 becomes 1.5. The designer
            // limits the editor to whole values from 1 to 10000, so the fraction stays within 0.01
            // to 100. m_changedType is not updated here, so subscribers see the type of the
            // previous change.
            m_page.Setup.ScalePercentage = (double)m_scalePercentageSpinEdit.Value / 100;
            OnPageSettingChanged();
        }

        #endregion

        #region Multiple Pages' ui handler
        
        /// <summary>
        /// Acts only when more than one page is selected; for a single page the list built by
        /// PopulatePrinters is shown unchanged.
        /// </summary>
        private void m_deviceComboBoxEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            // User can change printer configuration only when several pages are selected
            if (SelectedPages != null && SelectedPages.Count > 1)
            {
                // Support plot to file if all selected pages supports, the combobox logic:
                // 1. show combobox with PlotToFile if all pages can plot to file;
                // 2. ibid for NoDevice;
                // 3. Otherwise show the installed printers plus the intersection of extra
                //    devices of all distinct printer handlers.
                bool allNoDevice = false;
                bool allPlotToFile = false;
                bool commonExtraDeviceInAll = false;
                // Each printer handler type is examined once, using the handler built for the
                // first page of that type; later pages with the same type add nothing.
                List<Type> distinctPrinterHanders = new List<Type>();
                List<string> extraDevices = new List<string>();
                List<string> intersectionExtraDevices = new List<string>();
                Dictionary<string, int> extraDeviceCount = new Dictionary<string, int>();

                foreach (Page page in SelectedPages)
                {
                    IPrintHandler handler = UIUtil.GetPrinterHandler((VaultPage)page);
                    Type type = handler.GetType();

                    // One type printer handler just add one
                    if (!distinctPrinterHanders.Contains(type))
                    {
                        distinctPrinterHanders.Add(type);

                        // Any handler type without CanSetDevice sets allNoDevice, and the scan
                        // ends after this iteration.
                        if (!handler.Supports(PrintHandlerCapabilities.CanSetDevice))
                        {
                            allNoDevice = true;
                        }

                        // A handler type with no extra devices sets allPlotToFile; each other type
                        // adds its extra devices to one combined list.
                        List<string> allowedDevices = handler.GetExtraDevices();
                        if (allowedDevices != null && allowedDevices.Count > 0)
                        {
                            extraDevices.AddRange(allowedDevices);
                        }
                        else
                        {
                            allPlotToFile = true;
                        }
                    }

                    // Every handler obtained here is released through UIUtil.DisposePrinterHandler
                    // in the same iteration, before the loop can break.
                    UIUtil.DisposePrinterHandler(handler);

                    if (allNoDevice)
                    {
                        // Just to make sure stop checking. Don't access handler.
                        break;
                    }
                }

                // True only when every examined handler type can set a device and lists at least
                // one extra device.
                commonExtraDeviceInAll = !allNoDevice && !allPlotToFile;

                if (commonExtraDeviceInAll)
                {
                    int handlerCount = distinctPrinterHanders.Count;

                    // Counts how many handler types list each device, and a device enters the
                    // intersection when its count reaches the number of types. For type A with [X,
                    // Y] and type B with [Y], X reaches 1 and Y reaches 2, so only Y is kept.
                    foreach (string device in extraDevices)
                    {
                        if (!extraDeviceCount.ContainsKey(device))
                        {
                            extraDeviceCount[device] = 1;
                        }
                        else
                        {
                            ++extraDeviceCount[device];
                        }

                        if (extraDeviceCount[device] == handlerCount)
                        {
                            intersectionExtraDevices.Add(device);
                        }
                    }
                }

                // Don't allow pop up
                if (!allNoDevice && !allPlotToFile && !commonExtraDeviceInAll)
                {
                    e.Cancel = true;
                    return;
                }

                m_deviceComboBoxEdit.Properties.Items.BeginUpdate();
                m_deviceComboBoxEdit.Properties.Items.Clear();

                // allNoDevice takes precedence over allPlotToFile, and only the default printer is
                // offered.
                if (allNoDevice)
                {
                    List<string> noDeivce = new List<string>();
                    noDeivce.Add(PrinterUtil.DefaultPrinter);
                    m_deviceComboBoxEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(noDeivce));
                }
                else if (allPlotToFile)
                {
                    // In the plot to file case only installed printers are offered, without extra
                    // devices.
                    m_deviceComboBoxEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(PrinterUtil.InstalledPrinters));
                }
                else if (commonExtraDeviceInAll)
                {
                    m_deviceComboBoxEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(PrinterUtil.InstalledPrinters));

                    if (intersectionExtraDevices.Count > 0)
                    {
                        m_deviceComboBoxEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(intersectionExtraDevices));
                    }
                }

                m_deviceComboBoxEdit.Properties.Items.EndUpdate();

                if (m_page != null && !Connectivity.Common.StringUtils.IsNullOrEmpty(m_page.Device))
                {
                    // Only NullText is updated and EditValue is left alone, so opening the list
                    // does not change the page's device.
                    m_deviceComboBoxEdit.Properties.NullText = m_page.Device;
                }

                m_deviceComboBoxEdit.Enabled = GetEnableState(PrintHandlerCapabilities.CanSetDevice);
            }
        }

        private void m_scaleComboBoxEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            // User can change printer configuration only when several pages are selected
            if (SelectedPages != null && SelectedPages.Count > 1)
            {
                // Both flags start true. A page whose handler lacks CanSetScale clears fit, and
                // one that lacks CanSetScaleToSpecificValue clears percentage.
                bool fit = true;
                bool percentage = true;

                foreach (Page page in SelectedPages)
                {
                    IPrintHandler handler = UIUtil.GetPrinterHandler((VaultPage)page);

                    if (!handler.Supports(PrintHandlerCapabilities.CanSetScale))
                    {
                        fit = false;
                    }

                    if (!handler.Supports(PrintHandlerCapabilities.CanSetScaleToSpecificValue))
                    {
                        percentage = false;
                    }

                    UIUtil.DisposePrinterHandler(handler);

                    if (!fit && !percentage)
                    {
                        break;
                    }
                }

                if (percentage)
                {
                    // When every page supports specific values, the percentage branch alone builds
                    // the list; clearing fit keeps the two branches exclusive.
                    fit = false;
                }
                
                // Cannot popup multiple pages for Autocad
                if (!fit && !percentage)
                {
                    e.Cancel = true;
                    return;
                }

                // If the printer support Fit, pop up Fit and Max, otherwise pop up Fit
                List<ImageComboBoxItem> scaleItems = new List<ImageComboBoxItem>();
                // A fresh item list is built here instead of reusing m_scaleItems.
                scaleItems.AddRange(UIUtil.CreateComboBoxItemList(typeof(PageSetup.SetupScale)));

                m_scaleComboBoxEdit.Properties.Items.BeginUpdate();
                m_scaleComboBoxEdit.Properties.Items.Clear();

                foreach (ImageComboBoxItem comboBoxItem in scaleItems)
                {
                    if (percentage)
                    {
                        if ((PageSetup.SetupScale)comboBoxItem.Value == PageSetup.SetupScale.Fit ||
                            (PageSetup.SetupScale)comboBoxItem.Value == PageSetup.SetupScale.Max)
                        {
                            // Fit and Max are always added. The other values also require the
                            // current page's handler, read through PrinterHandler, to support
                            // specific values.
                            m_scaleComboBoxEdit.Properties.Items.Add(comboBoxItem);
                        }
                        else if (PrinterHandler.Supports(PrintHandlerCapabilities.CanSetScaleToSpecificValue))
                        {
                            m_scaleComboBoxEdit.Properties.Items.Add(comboBoxItem);
                        }
                    }
                    else if (fit)
                    {
                        if ((PageSetup.SetupScale)comboBoxItem.Value == PageSetup.SetupScale.Fit ||
                            (PageSetup.SetupScale)comboBoxItem.Value == PageSetup.SetupScale.Max)
                        {
                            // In the fit branch only Fit and Max are offered.
                            m_scaleComboBoxEdit.Properties.Items.Add(comboBoxItem);
                        }
                    }
                }

                m_scaleComboBoxEdit.Properties.Items.EndUpdate();

                if (m_page != null)
                {
                    string desc = LocalizedDescriptionAttribute.GetDescription(m_page.Setup.Scale);
                    m_scaleComboBoxEdit.Properties.NullText = desc;

                    // The enabled states follow the current page's handler, not the selected
                    // pages.
                    m_scaleComboBoxEdit.Enabled = GetEnableState(PrintHandlerCapabilities.CanSetScale);
                    m_scalePercentageSpinEdit.Enabled = GetEnableState(PrintHandlerCapabilities.CanSetScaleToSpecificValue);
                }
            }
        }

        private void m_sizeComboBoxEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            // User can change printer configuration only when several pages are selected
            if (SelectedPages != null && SelectedPages.Count > 1)
            {
                // supportPlotSize holds the result for the last page scanned. The scan stops at
                // the first page without CanSetPlotSize or with an extra device, and either case
                // leaves sizes empty, which cancels the popup.
                bool supportPlotSize = false;
                bool useExtraDevice = false;

                // Set to make distinct
                List<string> distinctDevices = new List<string>();
                Dictionary<PaperSize, int> distinctSizeToCount = new Dictionary<PaperSize, int>();
                // Just for a list
                List<PaperSize> sizes = new List<PaperSize>();

                foreach (Page page in SelectedPages)
                {
                    IPrintHandler handler = UIUtil.GetPrinterHandler((VaultPage)page);
                    supportPlotSize = handler.Supports(PrintHandlerCapabilities.CanSetPlotSize);
                    UIUtil.DisposePrinterHandler(handler);

                    if (!supportPlotSize)
                    {
                        break;
                    }

                    if (UIUtil.UseExtraDevice(page))
                    {
                        useExtraDevice = true;
                        break;
                    }

                    // For the same device, need to do it once
                    if (!distinctDevices.Contains(page.Device))
                    {
                        // Supported sizes are fetched once per distinct device.
                        List<PaperSize> pageSizes = PrinterUtil.GetSupportedPaperSizes(page.Device);
                        distinctDevices.Add(page.Device);
                        
                        foreach (PaperSize pageSize in pageSizes)
                        {
                            PaperSize equalSize = null;
                            foreach (PaperSize dictPaperSize in distinctSizeToCount.Keys)
                            {
                                // Sizes from different devices are matched by width, height and
                                // PaperKind rather than by reference, so the first stored instance
                                // serves as the dictionary key.
                                if (dictPaperSize.Width == pageSize.Width && dictPaperSize.Height == pageSize.Height &&
                                    dictPaperSize.PaperKind == pageSize.PaperKind)
                                {
                                    equalSize = dictPaperSize;
                                    break;
                                }
                            }

                            if (equalSize != null)
                            {
                                // Add the count of printers which has supports this meida size
                                distinctSizeToCount[equalSize]++;
                            }
                            else
                            {
                                distinctSizeToCount.Add(pageSize, 1);
                            }
                        }
                    }
                }

                // Get commond paper size for all selected printers
                if (supportPlotSize && !useExtraDevice)
                {
                    foreach (PaperSize dictPaperSize in distinctSizeToCount.Keys)
                    {
                        // A size is kept only when every distinct device lists it. Devices D1 with
                        // {A4, Letter} and D2 with {A4} give A4 a count of 2, equal to the two
                        // devices, while Letter stays at 1 and is dropped.
                        if (distinctSizeToCount[dictPaperSize] == distinctDevices.Count)
                        {
                            Page page = m_page;
                            if (page != null)
                            {
                                // Each kept size is converted for the current page's device
                                // through PrinterUtil.GetPrinterCompatiblePaperSize.
                                sizes.Add(PrinterUtil.GetPrinterCompatiblePaperSize(page.Device, dictPaperSize));
                            }
                            else
                            {
                                sizes.Add(dictPaperSize);
                            }
                        }
                    }
                }

                if (sizes.Count == 0)
                {
                    e.Cancel = true;
                    return;
                }
                
                m_sizeComboBoxEdit.Properties.Items.BeginUpdate();
                m_sizeComboBoxEdit.Properties.Items.Clear();
                m_sizeComboBoxEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(sizes));
                m_sizeComboBoxEdit.Properties.Items.EndUpdate();

                if (m_page != null && m_page.Size != null && !UIUtil.UseExtraDevice(m_page))
                {
                    // Only NullText shows the current page's size here, and the selection is left
                    // alone.
                    m_sizeComboBoxEdit.Properties.NullText = m_page.Size.ToString();
                }

                m_sizeComboBoxEdit.Enabled = GetEnableState(PrintHandlerCapabilities.CanSetPlotSize);
            }
        }

        private void m_colorComboBoxEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            // User can change printer configuration only when several pages are selected
            if (SelectedPages != null && SelectedPages.Count > 1)
            {
                // Each capability flag starts true and is cleared by the first page whose handler
                // lacks that capability.
                bool multipleGrayscale = true;
                bool multipleMonochrome = true;
                bool multiplePlotStyle = true;

                bool indeterminate = false;

                foreach (Page page in SelectedPages)
                {
                    // Color handled by layout will return indeterminate set to true
                    if (page.Setup.Color == PageSetup.SetupColor.Indeterminate)
                    {
                        // A single Indeterminate page ends the scan and cancels the popup.
                        indeterminate = true;
                        break;
                    }

                    IPrintHandler handler = null;
                    if (page != null)
                    {
                        handler = UIUtil.GetPrinterHandler((VaultPage)page);
                    }

                    if (handler != null)
                    {
                        if (multipleGrayscale &&
                            !handler.Supports(PrintHandlerCapabilities.CanSetColorToGrayscale))
                        {
                            multipleGrayscale = false;
                        }

                        if (multipleMonochrome &&
                            !handler.Supports(PrintHandlerCapabilities.CanSetColorToMonochrom))
                        {
                            multipleMonochrome = false;
                        }

                        if (multiplePlotStyle &&
                            handler.GetExtraDevices() == null)
                        {
                            // Plot styles are offered only if no scanned page's handler returns
                            // null from GetExtraDevices.
                            multiplePlotStyle = false;
                        }
                    }
                }
  
                // Color handled by layout will return indeterminate set to true, don't allow user selcting
                if (indeterminate)
                {
                    e.Cancel = true;
                    return;
                }

                m_colorComboBoxEdit.Properties.Items.BeginUpdate();
                m_colorComboBoxEdit.Properties.Items.Clear();

                // Color is always offered, as in PopulateColor.
                m_colorComboBoxEdit.Properties.Items.Add(m_colorItems[PageSetup.SetupColor.Color]);
                if (multipleGrayscale)
                {
                    m_colorComboBoxEdit.Properties.Items.Add(m_colorItems[PageSetup.SetupColor.Grayscale]);
                }

                if (multipleMonochrome)
                {
                    m_colorComboBoxEdit.Properties.Items.Add(m_colorItems[PageSetup.SetupColor.Monochrome]);
                }

                if (multiplePlotStyle)
                {
                    // The plot style names themselves come from the current page's handler.
                    List<string> plotStyles = PrinterHandler.GetPlotStyles();
                    if (plotStyles != null)
                    {
                        m_colorComboBoxEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(plotStyles));
                    }
                }

                m_colorComboBoxEdit.Properties.Items.EndUpdate();

                if (m_page != null)
                {
                    if (m_page.Setup.Color == PageSetup.SetupColor.PlotStyle)
                    {
                        // NullText shows the current page's color or plot style name, and
                        // EditValue is not touched here.
                        m_colorComboBoxEdit.Properties.NullText = m_page.Setup.PlotStyle;
                    }
                    else
                    {
                        string desc = LocalizedDescriptionAttribute.GetDescription(m_page.Setup.Color);
                        m_colorComboBoxEdit.Properties.NullText = desc;
                    }
                }

                m_colorComboBoxEdit.Enabled = GetEnableState(PrintHandlerCapabilities.CanSetColorDepend);
            }
        }

        private void m_orientationComboBoxEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            // User can change orienatation only when several pages are selected
            if (SelectedPages != null && SelectedPages.Count > 1)
            {
                // A single page with Varied orientation cancels the popup for the whole selection.
                bool invaried = false;
                foreach (Page page in SelectedPages)
                {
                    // If one page's orientation is varied, cannot change any pages' orientation 
                    if (page.Setup.Orientation == PageSetup.SetupOrientation.Varied)
                    {
                        invaried = true;
                        break;
                    }
                }

                if (invaried)
                {
                    e.Cancel = true;
                    return;
                }

                m_orientationComboBoxEdit.Properties.Items.BeginUpdate();
                m_orientationComboBoxEdit.Properties.Items.Clear();
                // Otherwise every orientation value is listed again, replacing the current items.
                m_orientationComboBoxEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(typeof(PageSetup.SetupOrientation)));
                m_orientationComboBoxEdit.Properties.Items.EndUpdate();

                // Set null text for combobox
                if (m_page != null)
                {
                    string nullTexst = LocalizedDescriptionAttribute.GetDescription(m_page.Setup.Orientation);
                    m_orientationComboBoxEdit.Properties.NullText = nullTexst;

                    m_orientationComboBoxEdit.Enabled = GetEnableState(PrintHandlerCapabilities.CanSetOrientation);
                }
                else
                {
                    m_colorComboBoxEdit.Properties.NullText = string.Empty;
                }
            }
        }
        
        #endregion

        #region public events
        /// <summary>
        /// Occurs when page setting changed.
        /// </summary>
        public event EventHandler PageSettingChanged;
        #endregion

        #region public enums

        /// <summary>
        /// Enumeration of which value is changed
        /// </summary>
        public enum PageSetUpChangedTypes
        {
            /// <summary>
            /// Reported by OnPageSettingStatusChanged.
            /// </summary>
            PageSetup,
            /// <summary>
            /// Reported by OnDeviceChanged.
            /// </summary>
            Device,
            /// <summary>
            /// Reported by OnSizeChanged, and also the initial value of m_changedType.
            /// </summary>
            PlotSize,
            /// <summary>
            /// Reported by OnOrientationChanged.
            /// </summary>
            Orientation,
            /// <summary>
            /// Reported by OnColorChanged.
            /// </summary>
            Color,
            /// <summary>
            /// Reported by OnScaleChanged.
            /// </summary>
            Scale
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the subscription made in Init. A new delegate for the same method and
                // instance compares equal, so this removes the original subscription.
                PrinterUtil.PrinterChanged -= new EventHandler<EventArgs>(OnPrinterChanged);

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Connects each combo box's SelectedIndexChanged to its handler and, for every combo box
        /// except the page setup one, QueryPopUp to its multi-page handler. The spin editor is
        /// whole-number only, with a range of 1 to 10000, and reports value and visibility changes.
        /// Layout and texts come from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlotManagerPageSetup));
            this.m_selectedFileInfoGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_scalePercentageSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.m_scaleComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_styleController = new DevExpress.XtraEditors.StyleController(this.components);
            this.m_deviceComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_colorComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_scaleLabel = new System.Windows.Forms.Label();
            this.m_sizeComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_colorLabel = new System.Windows.Forms.Label();
            this.m_orientationComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_orientationLabel = new System.Windows.Forms.Label();
            this.m_pageSetupComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_sizeLabel = new System.Windows.Forms.Label();
            this.m_deviceLabel = new System.Windows.Forms.Label();
            this.m_pageSetupLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_selectedFileInfoGroupBox)).BeginInit();
            this.m_selectedFileInfoGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_scalePercentageSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_scaleComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_styleController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_deviceComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_colorComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sizeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_orientationComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pageSetupComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_selectedFileInfoGroupBox
            // 
            this.m_selectedFileInfoGroupBox.Controls.Add(this.m_scalePercentageSpinEdit);
            this.m_selectedFileInfoGroupBox.Controls.Add(this.m_scaleComboBoxEdit);
            this.m_selectedFileInfoGroupBox.Controls.Add(this.m_deviceComboBoxEdit);
            this.m_selectedFileInfoGroupBox.Controls.Add(this.m_colorComboBoxEdit);
            this.m_selectedFileInfoGroupBox.Controls.Add(this.m_scaleLabel);
            this.m_selectedFileInfoGroupBox.Controls.Add(this.m_sizeComboBoxEdit);
            this.m_selectedFileInfoGroupBox.Controls.Add(this.m_colorLabel);
            this.m_selectedFileInfoGroupBox.Controls.Add(this.m_orientationComboBoxEdit);
            this.m_selectedFileInfoGroupBox.Controls.Add(this.m_orientationLabel);
            this.m_selectedFileInfoGroupBox.Controls.Add(this.m_pageSetupComboBoxEdit);
            this.m_selectedFileInfoGroupBox.Controls.Add(this.m_sizeLabel);
            this.m_selectedFileInfoGroupBox.Controls.Add(this.m_deviceLabel);
            this.m_selectedFileInfoGroupBox.Controls.Add(this.m_pageSetupLabel);
            resources.ApplyResources(this.m_selectedFileInfoGroupBox, "m_selectedFileInfoGroupBox");
            this.m_selectedFileInfoGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Card;
            this.m_selectedFileInfoGroupBox.Name = "m_selectedFileInfoGroupBox";
            // 
            // m_scalePercentageSpinEdit
            // 
            resources.ApplyResources(this.m_scalePercentageSpinEdit, "m_scalePercentageSpinEdit");
            this.m_scalePercentageSpinEdit.EnterMoveNextControl = true;
            this.m_scalePercentageSpinEdit.Name = "m_scalePercentageSpinEdit";
            this.m_scalePercentageSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_scalePercentageSpinEdit.Properties.IsFloatValue = false;
            this.m_scalePercentageSpinEdit.Properties.Mask.EditMask = resources.GetString("m_scalePercentageSpinEdit.Properties.Mask.EditMask");
            this.m_scalePercentageSpinEdit.Properties.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_scalePercentageSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_scalePercentageSpinEdit.EditValueChanged += new System.EventHandler(this.OnPercentageValueChanged);
            this.m_scalePercentageSpinEdit.VisibleChanged += new System.EventHandler(this.OnScalePencentageVisibleChanged);
            // 
            // m_scaleComboBoxEdit
            // 
            resources.ApplyResources(this.m_scaleComboBoxEdit, "m_scaleComboBoxEdit");
            this.m_scaleComboBoxEdit.Name = "m_scaleComboBoxEdit";
            this.m_scaleComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_scaleComboBoxEdit.Properties.Buttons"))))});
            this.m_scaleComboBoxEdit.StyleController = this.m_styleController;
            this.m_scaleComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.OnScaleChanged);
            this.m_scaleComboBoxEdit.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.m_scaleComboBoxEdit_QueryPopUp);
            // 
            // m_deviceComboBoxEdit
            // 
            resources.ApplyResources(this.m_deviceComboBoxEdit, "m_deviceComboBoxEdit");
            this.m_deviceComboBoxEdit.Name = "m_deviceComboBoxEdit";
            this.m_deviceComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_deviceComboBoxEdit.Properties.Buttons"))))});
            this.m_deviceComboBoxEdit.StyleController = this.m_styleController;
            this.m_deviceComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.OnDeviceChanged);
            this.m_deviceComboBoxEdit.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.m_deviceComboBoxEdit_QueryPopUp);
            // 
            // m_colorComboBoxEdit
            // 
            resources.ApplyResources(this.m_colorComboBoxEdit, "m_colorComboBoxEdit");
            this.m_colorComboBoxEdit.Name = "m_colorComboBoxEdit";
            this.m_colorComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_colorComboBoxEdit.Properties.Buttons"))))});
            this.m_colorComboBoxEdit.StyleController = this.m_styleController;
            this.m_colorComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.OnColorChanged);
            this.m_colorComboBoxEdit.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.m_colorComboBoxEdit_QueryPopUp);
            // 
            // m_scaleLabel
            // 
            resources.ApplyResources(this.m_scaleLabel, "m_scaleLabel");
            this.m_scaleLabel.Name = "m_scaleLabel";
            // 
            // m_sizeComboBoxEdit
            // 
            resources.ApplyResources(this.m_sizeComboBoxEdit, "m_sizeComboBoxEdit");
            this.m_sizeComboBoxEdit.Name = "m_sizeComboBoxEdit";
            this.m_sizeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_sizeComboBoxEdit.Properties.Buttons"))))});
            this.m_sizeComboBoxEdit.StyleController = this.m_styleController;
            this.m_sizeComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.OnSizeChanged);
            this.m_sizeComboBoxEdit.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.m_sizeComboBoxEdit_QueryPopUp);
            // 
            // m_colorLabel
            // 
            resources.ApplyResources(this.m_colorLabel, "m_colorLabel");
            this.m_colorLabel.Name = "m_colorLabel";
            // 
            // m_orientationComboBoxEdit
            // 
            resources.ApplyResources(this.m_orientationComboBoxEdit, "m_orientationComboBoxEdit");
            this.m_orientationComboBoxEdit.Name = "m_orientationComboBoxEdit";
            this.m_orientationComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_orientationComboBoxEdit.Properties.Buttons"))))});
            this.m_orientationComboBoxEdit.StyleController = this.m_styleController;
            this.m_orientationComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.OnOrientationChanged);
            this.m_orientationComboBoxEdit.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.m_orientationComboBoxEdit_QueryPopUp);
            // 
            // m_orientationLabel
            // 
            resources.ApplyResources(this.m_orientationLabel, "m_orientationLabel");
            this.m_orientationLabel.Name = "m_orientationLabel";
            // 
            // m_pageSetupComboBoxEdit
            // 
            resources.ApplyResources(this.m_pageSetupComboBoxEdit, "m_pageSetupComboBoxEdit");
            this.m_pageSetupComboBoxEdit.Name = "m_pageSetupComboBoxEdit";
            this.m_pageSetupComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_pageSetupComboBoxEdit.Properties.Buttons"))))});
            this.m_pageSetupComboBoxEdit.StyleController = this.m_styleController;
            this.m_pageSetupComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.OnPageSettingStatusChanged);
            // 
            // m_sizeLabel
            // 
            resources.ApplyResources(this.m_sizeLabel, "m_sizeLabel");
            this.m_sizeLabel.Name = "m_sizeLabel";
            // 
            // m_deviceLabel
            // 
            resources.ApplyResources(this.m_deviceLabel, "m_deviceLabel");
            this.m_deviceLabel.Name = "m_deviceLabel";
            // 
            // m_pageSetupLabel
            // 
            resources.ApplyResources(this.m_pageSetupLabel, "m_pageSetupLabel");
            this.m_pageSetupLabel.Name = "m_pageSetupLabel";
            // 
            // PlotManagerPageSetup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_selectedFileInfoGroupBox);
            this.Name = "PlotManagerPageSetup";
            ((System.ComponentModel.ISupportInitialize)(this.m_selectedFileInfoGroupBox)).EndInit();
            this.m_selectedFileInfoGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_scalePercentageSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_scaleComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_styleController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_deviceComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_colorComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sizeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_orientationComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pageSetupComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Private Members

        /// <summary>
        /// The page that every field reads and writes; null clears and disables the editors.
        /// </summary>
        private Page m_page;
        /// <summary>
        /// Backing list for SelectedPages, which this class reads only in the QueryPopUp handlers.
        /// </summary>
        private List<Page> m_pages;
        /// <summary>
        /// Cached items for the three fixed color choices, built by PopulateColor when it
        /// refreshes.
        /// </summary>
        private Dictionary<PageSetup.SetupColor, ImageComboBoxItem> m_colorItems = new Dictionary<PageSetup.SetupColor, ImageComboBoxItem>();
        /// <summary>
        /// Cached items for every SetupScale value, filtered into the scale combo box by
        /// PopulateScale.
        /// </summary>
        private List<ImageComboBoxItem> m_scaleItems = new List<ImageComboBoxItem>();
        /// <summary>
        /// Set between BeginPopulate and EndPopulate, and suppresses PageSettingChanged while set.
        /// </summary>
        private bool m_populating;
        /// <summary>
        /// Set by Populate, and stops SetPageSetupStatusToCustom from switching a named setup to
        /// custom while set.
        /// </summary>
        private bool m_pageSettingStatusChanging;
        private bool m_editable = true;
        private PageSetUpChangedTypes m_changedType = PageSetUpChangedTypes.PlotSize;
        /// <summary>
        /// Filled lazily by PrinterHandler and cleared whenever Page is assigned.
        /// </summary>
        private IPrintHandler m_printHandlerCache;
        #endregion // Private Members

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl m_selectedFileInfoGroupBox;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_scaleComboBoxEdit;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_deviceComboBoxEdit;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_colorComboBoxEdit;
        private System.Windows.Forms.Label m_scaleLabel;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_sizeComboBoxEdit;
        private System.Windows.Forms.Label m_colorLabel;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_orientationComboBoxEdit;
        private System.Windows.Forms.Label m_orientationLabel;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_pageSetupComboBoxEdit;
        private System.Windows.Forms.Label m_sizeLabel;
        private System.Windows.Forms.Label m_deviceLabel;
        private System.Windows.Forms.Label m_pageSetupLabel;
        private DevExpress.XtraEditors.SpinEdit m_scalePercentageSpinEdit;
        /// <summary>
        /// Shared by the combo boxes; SetFormFont sets its fonts.
        /// </summary>
        private DevExpress.XtraEditors.StyleController m_styleController;
    }
}
