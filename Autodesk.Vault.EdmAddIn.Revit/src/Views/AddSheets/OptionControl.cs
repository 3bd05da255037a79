/*
 * Keeps a publish-option object and the controls on this user control in step, both ways. The
 * constructor fills four name-to-integer maps and uses their keys as combo box items.
 * PopulateOption stores the option object and pushes its values into the controls through the Set
 * methods. The event handlers write user changes back into that object and re-run a Set method
 * when other controls depend on the changed value. The handlers write through m_publishOption, so
 * PopulateOption must run before any control changes. Each Set method assigns a control only when
 * its value differs, because each assignment fires a handler that writes back and may call the Set
 * method again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DynamoService;
using DWFGenerator.DWFLibrary.Utils;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddSheets
{
    public partial class OptionControl : UserControl
    {
        /// <summary>
        /// The handlers write every user change into this stored object; PublishOption returns it.
        /// </summary>
        private RevitPublishOption m_publishOption;
        public RevitPublishOption PublishOption { get { return m_publishOption; } }

        /// <summary>
        /// Each map turns a combo box item's text into the integer stored on the option object. The
        /// combo items are these keys, so looking up a selected item always finds a value.
        /// </summary>
        private Dictionary<string, int> m_enumDWFDWFXString2Value;
        private Dictionary<string, int> m_enumPaperFormatString2Value;
        private Dictionary<string, int> m_enumOrientationString2Value;
        private Dictionary<string, int> m_enumImageQualityString2Value;

        public OptionControl()
        {
            // Must come first: InitializeComboxes fills combo boxes that InitializeComponent
            // creates.
            InitializeComponent();
            InitializeComboxes();
        }

        /// <summary>
        /// The Set methods run in this order, one per group of controls. Each reads only the fields
        /// of its own group.
        /// </summary>
        public void PopulateOption(RevitPublishOption publishOption)
        {
            if (publishOption == null)
            {
                // A null input is rejected before any field is replaced, so the previous option
                // object stays in use.
                throw new Exception("Error Input");
            }
            m_publishOption = publishOption;
            SetExportObjectData();
            SetGraphicsSettings();
            SetPrintSetUp();
            SetSheetFormat();
        }

        private void InitializeComboxes()
        {
            // The same default option list supplies the names and values for all four maps.
            List<PublishOptionProperty> options = ((IPublishOptionGuiPopulator)PublishOptionsManager.Instance.GetDefaultPublishOptions("DwfOptions.Revit.R2012")).OptionList;

            // DWF/DWFX
            m_enumDWFDWFXString2Value = new Dictionary<string, int>();
            // Takes the first property whose DataType is the DWF type enum. FirstOrDefault returns
            // null when none matches, and the else branch then uses the enum's own member names
            // and values. Dictionary.Add throws on a duplicate name.
            var temp = options.Where(p => p.DataType == typeof(DWFTypeEnum)).FirstOrDefault();
            if (temp != null)
            {
                foreach (var pair in temp.NameToValueMap)
                {
                    m_enumDWFDWFXString2Value.Add(pair.Key, (int)pair.Value);
                }
            }
            else
            {
                foreach (DWFTypeEnum type in Enum.GetValues(typeof(DWFTypeEnum)))
                {
                    m_enumDWFDWFXString2Value.Add(type.ToString(), (int)type);
                }
            }
            // Image Quality 
            m_enumImageQualityString2Value = new Dictionary<string, int>();
            temp = options.Where(p => p.DataType == typeof(RevitImageQuality)).FirstOrDefault();
            if (temp != null)
            {
                foreach (var pair in temp.NameToValueMap)
                {
                    m_enumImageQualityString2Value.Add(pair.Key, (int)pair.Value);
                }
            }
            else
            {
                foreach (RevitImageQuality quality in Enum.GetValues(typeof(RevitImageQuality)))
                {
                    m_enumImageQualityString2Value.Add(quality.ToString(), (int)quality);
                }
            }
            // Orientation 
            m_enumOrientationString2Value = new Dictionary<string, int>();
            temp = options.Where(p => p.DataType == typeof(DrawingOrientationEnum)).FirstOrDefault();
            if (temp != null)
            {
                foreach (var pair in temp.NameToValueMap)
                {
                    m_enumOrientationString2Value.Add(pair.Key, (int)pair.Value);
                }
            }
            else
            {
                foreach (DrawingOrientationEnum orientation in Enum.GetValues(typeof(DrawingOrientationEnum)))
                {
                    m_enumOrientationString2Value.Add(orientation.ToString(), (int)orientation);
                }
            }
            // Paper Format 
            m_enumPaperFormatString2Value = new Dictionary<string, int>();
            temp = options.Where(p => p.DataType == typeof(RevitPaperFormat)).FirstOrDefault();
            if (temp != null)
            {
                foreach (var pair in temp.NameToValueMap)
                {
                    m_enumPaperFormatString2Value.Add(pair.Key, (int)pair.Value);
                }
            }
            else
            {
                foreach (RevitPaperFormat paperFormat in Enum.GetValues(typeof(RevitPaperFormat)))
                {
                    m_enumPaperFormatString2Value.Add(paperFormat.ToString(), (int)paperFormat);
                }
            }

            // Items appear in the order the dictionary yields its keys.
            m_dwfDwfxComboBox.Items.AddRange(m_enumDWFDWFXString2Value.Keys.ToArray());
            m_paperFormatComboBox.Items.AddRange(m_enumPaperFormatString2Value.Keys.ToArray());
            m_imageQualityComboBox.Items.AddRange(m_enumImageQualityString2Value.Keys.ToArray());
            m_oritentationComboBox.Items.AddRange(m_enumOrientationString2Value.Keys.ToArray());
        }

        /// <summary>
        /// The room checkbox depends on the element-properties checkbox. It is enabled only while
        /// ExportObjectData is true.
        /// </summary>
        private void SetExportObjectData()
        {
            if (m_elementProperitesCheckBox.Checked != m_publishOption.ExportObjectData)
            {
                m_elementProperitesCheckBox.Checked = m_publishOption.ExportObjectData;
            }
            // Example: ExportObjectData false and ExportingArea true. This step checks the room
            // box, then the else branch below unchecks it, and its handler sets ExportingArea to
            // false.
            if (m_exportRoomCheckBox.Checked != m_publishOption.ExportingArea)
            {
                m_exportRoomCheckBox.Checked = m_publishOption.ExportingArea;
            }
            if (m_publishOption.ExportObjectData)
            {
                m_exportRoomCheckBox.Enabled = true;
            }
            else
            {
                m_exportRoomCheckBox.Enabled = false;
                // If the box was checked, unchecking it fires m_exportRoomCheckBox_CheckedChanged,
                // which clears ExportingArea on the option object.
                m_exportRoomCheckBox.Checked = false;
            }
        }

        private void SetGraphicsSettings()
        {
            // RevitImageFormat 0 selects the standard button and 1 selects the compressed one.
            // With any other value both end up unchecked.
            if (m_standardRadioButton.Checked != (m_publishOption.RevitImageFormat == 0))
            {
                m_standardRadioButton.Checked = m_publishOption.RevitImageFormat == 0;
            }
            if (m_compressRadioButton.Checked != (m_publishOption.RevitImageFormat == 1))
            {
                m_compressRadioButton.Checked = m_publishOption.RevitImageFormat == 1;
            }

            // Selects the first item whose mapped value equals RevitImageQuality. If none matches,
            // the current selection is left as it is.
            foreach (string item in m_imageQualityComboBox.Items)
            {
                if (m_enumImageQualityString2Value[item] == m_publishOption.RevitImageQuality)
                {
                    if ((m_imageQualityComboBox.SelectedItem as string) != item)
                    {
                        // Setting SelectedIndex fires the SelectedIndexChanged handler, which
                        // writes the same value back.
                        m_imageQualityComboBox.SelectedIndex = m_imageQualityComboBox.Items.IndexOf(item);
                    }
                    break;
                }
            }

            // The image quality choice is enabled only when the format is not 0.
            if (m_publishOption.RevitImageFormat == 0)
            {
                m_imageQualityComboBox.Enabled = false;
            }
            else
            {
                m_imageQualityComboBox.Enabled = true;
            }
        }

        private void SetPrintSetUp()
        {
            // Uses the same match-and-select loop as the image quality list, for paper format and
            // then orientation.
            foreach (string item in m_paperFormatComboBox.Items)
            {
                if (m_enumPaperFormatString2Value[item] == m_publishOption.RevitPaperFormat)
                {
                    if ((m_paperFormatComboBox.SelectedItem as string) != item)
                    {
                        m_paperFormatComboBox.SelectedIndex = m_paperFormatComboBox.Items.IndexOf(item);
                    }
                    break;
                }
            }
            foreach (string item in m_oritentationComboBox.Items)
            {
                if (m_enumOrientationString2Value[item] == m_publishOption.DrawingOrientation)
                {
                    if ((m_oritentationComboBox.SelectedItem as string) != item)
                    {
                        m_oritentationComboBox.SelectedIndex = m_oritentationComboBox.Items.IndexOf(item);
                    }
                    break;
                }
            }

            // Orientation is disabled whenever the paper format value is 0 and enabled for any
            // other value.
            if (m_publishOption.RevitPaperFormat == 0)
            {
                m_oritentationComboBox.Enabled = false;
            }
            else
            {
                m_oritentationComboBox.Enabled = true;
            }
        }

        private void SetSheetFormat()
        {
            foreach (string item in m_dwfDwfxComboBox.Items)
            {
                if (m_enumDWFDWFXString2Value[item] == m_publishOption.DwfType)
                {
                    if ((m_dwfDwfxComboBox.SelectedItem as string) != item)
                    {
                        m_dwfDwfxComboBox.SelectedIndex = m_dwfDwfxComboBox.Items.IndexOf(item);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Re-runs SetExportObjectData so the room checkbox is enabled or disabled, and possibly
        /// cleared, to match the new value.
        /// </summary>
        private void m_elementProperitesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_publishOption.ExportObjectData = m_elementProperitesCheckBox.Checked;
            SetExportObjectData();
        }

        private void m_exportRoomCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_publishOption.ExportingArea = m_exportRoomCheckBox.Checked;
        }

        /// <summary>
        /// Clicking one radio button fires this handler and the compressed button's handler, one
        /// for the button that unchecks and one for the button that checks. Both store the same
        /// format, and SetGraphicsSettings then finds nothing to change in the buttons.
        /// </summary>
        private void m_standardRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_standardRadioButton.Checked)
            {
                m_publishOption.RevitImageFormat = 0;
            }
            else
            {
                m_publishOption.RevitImageFormat = 1;
            }

            // Needed so the image quality combo box is enabled or disabled to match the new
            // format.
            SetGraphicsSettings();
        }

        private void m_compressRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_compressRadioButton.Checked)
            {
                m_publishOption.RevitImageFormat = 1;
            }
            else
            {
                m_publishOption.RevitImageFormat = 0;
            }

            SetGraphicsSettings();
        }

        private void m_imageQualityComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads the item at SelectedIndex and stores its mapped integer, so the option object
            // keeps the value and not the display text.
            m_publishOption.RevitImageQuality = m_enumImageQualityString2Value[(string)m_imageQualityComboBox.Items[m_imageQualityComboBox.SelectedIndex]];
        }

        private void m_paperFormatComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_publishOption.RevitPaperFormat = m_enumPaperFormatString2Value[(string)m_paperFormatComboBox.Items[m_paperFormatComboBox.SelectedIndex]];

            // Re-syncs so the orientation combo box is enabled or disabled to match the new paper
            // format.
            SetPrintSetUp();
        }

        private void m_oritentationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_publishOption.DrawingOrientation = m_enumOrientationString2Value[(string)m_oritentationComboBox.Items[m_oritentationComboBox.SelectedIndex]];
        }

        private void m_dwfDwfxComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing else depends on the sheet format, so no Set method is re-run here.
            m_publishOption.DwfType = m_enumDWFDWFXString2Value[(string)m_dwfDwfxComboBox.Items[m_dwfDwfxComboBox.SelectedIndex]];
        }
    }
}
