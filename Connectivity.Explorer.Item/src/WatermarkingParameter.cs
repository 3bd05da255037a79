/*
 * Wraps one server watermark setting as an editable, validating row for a lifecycle watermark
 * list. The server-state constructor turns the colour channels into a Color and the Size and
 * Position enums into localized display strings; each setter then skips unchanged values and, once
 * the list has set Owner, raises ItemChanged for this row's index. ToProxyArray runs the reverse
 * path, building new server objects from the edited display values while copying ids, type and
 * free-text arrays from the stored server state. Error text for the Text column and for the whole
 * row is kept for IDataErrorInfo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;

namespace Connectivity.Explorer.Item
{
	public class WatermarkingParameter : IDataErrorInfo
	{
		#region Private Variables
		/// <summary>
		/// Kept as given and read back for StateId and by ToProxyArray; the parameterless
		/// constructor leaves it null.
		/// </summary>
		private Connectivity.Services.Item.WatermarkingParameter m_serverState;
		#endregion

		#region Constructor

		/// <summary>
		/// Default Constructor
		/// </summary>
		public WatermarkingParameter()
		{
		}


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="serverState">Watermark values. </param>
		public WatermarkingParameter(Connectivity.Services.Item.WatermarkingParameter serverState)
		{
			m_serverState = serverState;
			// Setters run here, but Owner is still null, so no change events fire during
			// construction.
			this.FontName = serverState.FontName;
			this.Text = serverState.Text;
			this.Color = System.Drawing.Color.FromArgb(serverState.Alpha, serverState.Red, serverState.Green, serverState.Blue);

            // A Size value outside the three cases leaves the display string empty; ToProxyArray
            // then matches none and keeps the new proxy's default size.
            switch (serverState.Size)
            {
                case (Connectivity.Services.Item.WaterMarkSize.Small):
                    this.Size = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_SMALL;
                    break;
                case (Connectivity.Services.Item.WaterMarkSize.Medium):
                    this.Size = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_MEDIUM;
                    break;
                case (Connectivity.Services.Item.WaterMarkSize.Large):
                    this.Size = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_LARGE;
                    break;
            }

            // Position maps the same way; an unmatched value leaves it empty.
            switch (serverState.Position)
            {
                case (Connectivity.Services.Item.WaterMarkPosition.Diagonal):
                    this.Position = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_DIAGONAL;
                    break;
                case (Connectivity.Services.Item.WaterMarkPosition.Horizontal):
                    this.Position = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_HORIZONTAL;
                    break;
                case (Connectivity.Services.Item.WaterMarkPosition.Border):
                    this.Position = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_BORDER;
                    break;
            }
			// A custom-text watermark with no text shows the lifecycle state name in upper case
			// instead; writing the field directly bypasses the setter's change check.
			if (serverState.Type == Connectivity.Services.Item.WaterMarkType.CustomText && serverState.Text == string.Empty)
				this.m_text = ItemUI.LifecycleStateName(this.StateId).ToUpper();
			// Only the Text column is registered, so SetColumnError ignores every other name and
			// GetColumnError returns empty for them.
			this.m_propertyErrors = new Dictionary<string, string>();
			this.m_propertyErrors.Add("Text", "");
			this.m_noteError = "";

		}

		#endregion

        #region Public properties
        
        /// <summary>
        /// State Name
        /// </summary>
        public string StateName
        {
            // Looked up on each read from the stored server state's StateId.
            get { return ItemUI.LifecycleStateName(this.StateId); }
        }


        #region Color
        /// <summary>
        /// Color
        /// </summary>
        public System.Drawing.Color Color
        {
            get
            {
                return this.m_color;
            }
            set
            {
                // Same guard in each setter below: an equal value returns early, so re-assigning
                // does not raise a list event.
                if (m_color == value)
                {
                    return;
                }

                m_color = value;
                OnNoteChanged();
            }
        }
        #endregion

        #region Text
        /// <summary>
        /// Text to show as watermark
        /// </summary>
        public string Text
        {
            get
            {
                return this.m_text;
            }
            set
            {
                if (m_text == value)
                {
                    return;
                }

                m_text = value;
                OnNoteChanged();
            }
        }
        #endregion

        #region FontName
        /// <summary>
        /// Font Used to render Watermark
        /// </summary>
        public string FontName
        {
            get
            {
                return this.m_fontName;
            }
            set
            {
                if (m_fontName == value)
                {
                    return;
                }

                m_fontName = value;
                OnNoteChanged();
            }
        }
        #endregion

        #region Size
        /// <summary>
        /// Size as an Enumeration in readable text
        /// </summary>
        public string Size
        {
            get
            {
                return this.m_size;
            }

            set
            {
                if (m_size == value)
                {
                    return;
                }

                m_size = value;
                OnNoteChanged();
            }
        }
        #endregion

        #region Position
        /// <summary>
        ///  Position as an Enumeration in readable text
        /// </summary>
        public string Position
        {
            get
            {
                return this.m_position;
            }

            set
            {
                if (m_position == value)
                {
                    return;
                }

                m_position = value;
                OnNoteChanged();
            }
        }
        #endregion

        #region State Id
        /// <summary>
        /// StateId for the Currently selected Watermark.
        /// </summary>
        private long StateId
        {
            get
            {
                // Comes only from the server state, so ToProxyArray carries it over unchanged.
                return this.m_serverState.StateId;
            }
        }
        #endregion


        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the stored server object, not the edited values; ToProxyArray is what picks up
        /// edits.
        /// </summary>
        public Connectivity.Services.Item.WatermarkingParameter GetProxy()
        {
            return this.m_serverState;
        }

        /// <summary>
        /// Converts Items of Data inside the LifecycleWatermarkOptionsList into their respective proxy objects.
        /// </summary>
        /// <param name="watermarks">Lifecycle watermarks</param>
        /// <param name="propertyWatermarkingParameter">Property level Watermark</param>
        /// <param name="customWatermarkingParameter">Custom Watermark</param>
        /// <returns>Array of Proxies</returns>
        public static List<Connectivity.Services.Item.WatermarkingParameter> ToProxyArray(LifecycleWatermarkList watermarks,
            Connectivity.Services.Item.WatermarkingParameter propertyWatermarkingParameter,
            Connectivity.Services.Item.WatermarkingParameter customWatermarkingParameter)
        {
            int nCount = watermarks.Count;
            // An empty list returns null, not an empty list, so callers must check for null.
            if (nCount <= 0)
                return null;

            // Lifecycle watermarks come out active only when both other parameters are given and
            // neither is active. Example: custom inactive and property inactive gives true;
            // property active, or either parameter missing, gives false.
            bool bActive = false;
            if (customWatermarkingParameter != null && propertyWatermarkingParameter != null)
                bActive = !(customWatermarkingParameter.Active || propertyWatermarkingParameter.Active);

            List<Connectivity.Services.Item.WatermarkingParameter> parameterArray = new List<Connectivity.Services.Item.WatermarkingParameter>();
            // A fresh proxy is built per row, so the stored server states are not modified.
            for (int i = 0; i < watermarks.Count; i++)
            {
                Connectivity.Services.Item.WatermarkingParameter watermarkingParameter = new Connectivity.Services.Item.WatermarkingParameter();
                WatermarkingParameter option = watermarks[i];

                // Identity fields come from the stored server state; the editable fields below
                // come from this row's current values.
                watermarkingParameter.ID = option.GetProxy().ID;
                watermarkingParameter.Type = option.GetProxy().Type;
                watermarkingParameter.PropertyDefId = option.GetProxy().PropertyDefId;
                watermarkingParameter.EntClassIdArray = option.GetProxy().EntClassIdArray;
                // Color channels are bytes, so each widens to an int from 0 to 255.
                watermarkingParameter.Alpha = (int)option.Color.A;
                watermarkingParameter.Red = (int)option.Color.R;
                watermarkingParameter.Green = (int)option.Color.G;
                watermarkingParameter.Blue = (int)option.Color.B;
                watermarkingParameter.FontName = option.FontName;
                watermarkingParameter.Text = option.Text;
                watermarkingParameter.Active = bActive;
                watermarkingParameter.FreeTextRankArray = option.GetProxy().FreeTextRankArray;
                watermarkingParameter.FreeTextArray = option.GetProxy().FreeTextArray;
                

                // The row value is trimmed and both sides upper-cased, so a value matches its
                // resource text regardless of case and surrounding spaces; an unmatched value
                // keeps the proxy's default.
                if (option.Size.Trim().ToUpper() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_SMALL.ToUpper())
                {
                    watermarkingParameter.Size = Connectivity.Services.Item.WaterMarkSize.Small;
                }
                else if (option.Size.Trim().ToUpper() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_MEDIUM.ToUpper())
                {
                    watermarkingParameter.Size = Connectivity.Services.Item.WaterMarkSize.Medium;
                }
                else if (option.Size.Trim().ToUpper() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_LARGE.ToUpper())
                {
                    watermarkingParameter.Size = Connectivity.Services.Item.WaterMarkSize.Large;
                }

                if (option.Position.Trim().ToUpper() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_BORDER.ToUpper())
                {
                    watermarkingParameter.Position = Connectivity.Services.Item.WaterMarkPosition.Border;
                }
                else if (option.Position.Trim().ToUpper() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_HORIZONTAL.ToUpper())
                {
                    watermarkingParameter.Position = Connectivity.Services.Item.WaterMarkPosition.Horizontal;
                }
                else if (option.Position.Trim().ToUpper() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_DIAGONAL.ToUpper())
                {
                    watermarkingParameter.Position = Connectivity.Services.Item.WaterMarkPosition.Diagonal;
                }
                // Private StateId is reachable here because this static method is in the same
                // class.
                watermarkingParameter.StateId = option.StateId;

                parameterArray.Add(watermarkingParameter);
            }
            return parameterArray;

        }
        #endregion

        #region NoteError

        private string m_noteError = String.Empty;

        /// <summary>
        /// Whole-row error returned as IDataErrorInfo.Error; changing it raises ItemChanged like
        /// the data setters.
        /// </summary>
        internal string NoteError
        {
            get
            {
                return m_noteError;
            }
            set
            {
                if (m_noteError == value)
                {
                    return;
                }

                m_noteError = value;
                OnNoteChanged();
            }
        }

        #endregion

        #region IDataErrorInfo Members
        private Dictionary<string, string> m_propertyErrors;

        public void ClearErrors()
        {
            // Each call raises its own ItemChanged when the value actually changes, so clearing
            // may send up to two events.
            SetColumnError("Text", string.Empty);
            NoteError = "";
        }

        public void SetColumnError(string elem, string error)
        {

            // Unknown column names are ignored, and an identical error string returns early
            // without an event.
            if (m_propertyErrors.ContainsKey(elem))
            {
                if (m_propertyErrors[elem] == error)
                    return;

                m_propertyErrors[elem] = error;
                OnNoteChanged();
            }

        }

        public string GetColumnError(string elem)
        {
            if (m_propertyErrors.ContainsKey(elem))
            {
                return m_propertyErrors[elem];
            }
            return String.Empty;
        }


        #endregion

        /// <summary>
        /// Set by LifecycleWatermarkList when the row is inserted; until then edits raise no
        /// events.
        /// </summary>
        internal LifecycleWatermarkList Owner
        {
            get { return m_owner; }

            set { m_owner = value; }
        }

        protected void OnNoteChanged()
        {
            if (this.Owner != null)
            {
                // IndexOf searches the list on each change; a row no longer in the list reports
                // index -1.
                this.Owner.OnRecordChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.Owner.IndexOf(this)));
            }
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Validation UIs read column errors through this indexer; any column besides Text yields
        /// an empty string.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get { return GetColumnError(columnName); }
        }

        string IDataErrorInfo.Error
        {
            get { return m_noteError; }
        }

        #endregion

        #region Member Variables
        /// <summary>
        /// These defaults apply to rows built with the parameterless constructor, whose error table
        /// stays null.
        /// </summary>
        Color m_color = Color.Black;
        string m_text = String.Empty;
        string m_fontName = String.Empty;
        string m_size = String.Empty;
        string m_position = String.Empty;
        private LifecycleWatermarkList m_owner;
        #endregion
    }
}
