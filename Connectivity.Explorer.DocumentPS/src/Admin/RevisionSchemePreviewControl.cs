/*
 * Read-only preview of a revision scheme: a delimiter, up to three level labels and the primary
 * level's full sequence list. SetData first calls Clear, then walks the scheme formats by
 * position. Each level's label is its value at StartValueIndex, and each deeper level's label
 * extends the previous level's text with the delimiter. Only the primary level fills the list box.
 */
using Connectivity.Request.Foundation.Currency;
using System.Collections.Generic;
using System.Linq;
using System;
using Connectivity.Common;


namespace Connectivity.Explorer.DocumentPS.Admin
{
    public partial class RevisionSchemePreviewControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Members 

        /// <summary>
        /// List positions in SetData's schemeFormats that map to the primary, secondary and
        /// tertiary rows; entries past index 2 match no case and are ignored.
        /// </summary>
        const int PrimarySchemeFormatIndex = 0;
        const int SecondarySchemeFormatIndex = 1;
        const int TertiarySchemeFormatIndex = 2;

        /// <summary>
        /// In a system scheme's primary list, a first entry equal to this text is shown trimmed, as
        /// "-".
        /// </summary>
        const string LagacyInitialRevisionOverride = " - ";

        #endregion
        
        #region Constructor
        
        public RevisionSchemePreviewControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Clears the preview.
        /// </summary>
        public void Clear()
        {
            m_lblDelimiterValue.Text = string.Empty;
            m_lblPrimaryFormatValue.Text = string.Empty;
            m_lblSecondFormatValue.Text = string.Empty;
            m_lblTertiaryFormatValue.Text = string.Empty;

            // The list is cleared only when it has items.
            if (m_sequenceListBox.Items.Count > 0)
            {
                this.m_sequenceListBox.Items.Clear();
            }
        }


        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="delimiter">The delimiter.</param>
        /// <param name="schemeFormats">The scheme formats.</param>
        public void SetData(string delimiter, List<SchemeFormat> schemeFormats)
        {
            Clear();    // Clears the current details.

            this.m_lblDelimiterValue.Text = delimiter;
            
            // Declared outside the loop, so a null level keeps the label of the previous non-null
            // level, or empty text if there is none.
            string formatLabel=string.Empty;
            int startIndex=0;
            for (int levelValue = 0; levelValue < schemeFormats.Count; levelValue++)
            {
                if (schemeFormats[levelValue] != null)
                {
                    startIndex = schemeFormats[levelValue].StartValueIndex;
                    formatLabel = this.GetLabel(schemeFormats[levelValue].SequenceValues, startIndex);
                }

                switch (levelValue)
                {
                    case PrimarySchemeFormatIndex:
                        this.m_lblPrimaryFormatValue.Text = formatLabel;
                        if (schemeFormats[levelValue] != null)
                        {
                            this.m_sequenceListBox.Items.AddRange(this.GetPrimarySchemeSequences(schemeFormats[levelValue]));
                        }

                        break;
                    case SecondarySchemeFormatIndex:
                        // Labels build on one another: with delimiter "." and labels "A", "1" and
                        // "a", the rows read "A", "A.1" and "A.1.a".
                        this.m_lblSecondFormatValue.Text = this.m_lblPrimaryFormatValue.Text  + delimiter + formatLabel;
                        break;
                    case TertiarySchemeFormatIndex:
                        this.m_lblTertiaryFormatValue.Text = this.m_lblSecondFormatValue.Text + delimiter + formatLabel;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the scheme item's sequences.
        /// </summary>
        /// <param name="schemeFormat">The primary scheme format.</param>
        /// <returns></returns>
        private string[] GetPrimarySchemeSequences(SchemeFormat schemeFormat)
        {
            // Check for the InitialRevision if it is system revision
            List<string> labels = new List<string>(schemeFormat.SequenceValues);
            // The list is copied first, so the SchemeFormat's own SequenceValues is not changed;
            // the match ignores case.
            if (schemeFormat.IsSystem && labels.Count > 0 && string.Compare(labels[0], LagacyInitialRevisionOverride,true) == 0)
            {
                labels.RemoveAt(0);
                labels.Insert(0, LagacyInitialRevisionOverride.Trim());
            }
            return labels.ToArray();
        }

        /// <summary>
        /// Gets the label.
        /// </summary>
        /// <param name="labels">The labels.</param>
        /// <param name="startIndex">The start index.</param>
        /// <returns></returns>
        private string GetLabel(List<string> labels, int startIndex)
        {
            if (labels.Count == 0)
            {
                return string.Empty;
            }

            // ElementAtOrDefault gives null for any index outside the list, including a negative
            // one, instead of throwing.
            string label = labels.ElementAtOrDefault(startIndex);
            if (StringUtils.IsNullOrEmpty(label))
            {   // for backward compatibility
                // Falls back to the first entry when the start index is out of range or points at
                // an empty value: labels "A", "B" with start index 5 yield "A".
                label = labels[0];
            }
            return label;
        }

        #endregion
    }
}
