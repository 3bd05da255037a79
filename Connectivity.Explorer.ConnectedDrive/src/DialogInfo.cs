namespace Connectivity.Explorer.ConnectedDrive
{
	using System;

	// <summary>
	// DialogInfo class
	// </summary>
	public class DialogInfo
	{
        // <summary>
        // Show files
        // </summary>
        private bool m_showFiles;

		// <summary>
		// AllowSelectFiles
		// </summary>
		private bool m_allowSelectFiles;

        // <summary>
        // AllowSelectFolders
        // </summary>
        private bool m_allowSelectFolders;

        // <summary>
        // AllowMultiselect
        // </summary>
        private bool m_allowMultiselect;

        // <summary>
        // ShowLookInControl
        // </summary>
        private bool m_showLookInControl;

        // <summary>
        // LookInControlText
        // </summary>
        private string m_lookInControlText;

        // <summary>
        // AcceptButtonText
        // </summary>
        private string m_acceptButtonText;

        // <summary>
		// DialogCaption
		// </summary>
		private string m_dialogCaption;

        // <summary>
        // Allow to show file in the Windows Shell/Dialog
        // </summary>
        public bool AllowShowFiles
        {
            get
            {
                return m_showFiles;
            }

            set
            {
                m_showFiles = value;
            }
        }

        // <summary>
        // Allow user to select a file
        // </summary>
        public bool AllowSelectFiles
		{
            get
            {
                return m_allowSelectFiles;
            }

            set
            {
                m_allowSelectFiles = value;
            }
        }

        // <summary>
        // Allow user to select a folder
        // </summary>
        public bool AllowSelectFolders
        {
            get
            {
                return m_allowSelectFolders;
            }

            set
            {
                m_allowSelectFolders = value;
            }
        }
        // <summary>
        // Allow user to select more than one item
        // </summary>
        public bool AllowMultiSelect
        {
            get
            {
                return m_allowMultiselect;
            }

            set
            {
                m_allowMultiselect = value;
            }
        }

        // <summary>
        // Allow extension to show the Look In Control
        // </summary>
        public bool ShowLookInControl
        {
            get
            {
                return m_showLookInControl;
            }

            set
            {
                m_showLookInControl = value;
            }
        }

        // <summary>
        // Look In Control link Text
        // </summary>
        public string LookInControlText
        {
            get
            {
                return m_lookInControlText;
            }

            set
            {
                m_lookInControlText = value;
            }
        }

        // <summary>
        // Set a Dialog button Text
        // </summary>
        public string AcceptButtonText
        {
            get
            {
                return m_acceptButtonText;
            }

            set
            {
                m_acceptButtonText = value;
            }
        }

        // <summary>
        // Set a dialog with a Caption
        // </summary>
        public string DialogCaption
        {
            get
            {
                return m_dialogCaption;
            }

            set
            {
                m_dialogCaption = value;
            }
        }

		// <summary>
		// Constructor
		// </summary>
		public DialogInfo()
		{
            // Defaults give a folder picker: folders selectable, files neither shown nor
            // selectable, single selection, no look-in control.
            m_allowMultiselect = false;
			m_allowSelectFiles = false;
            m_allowSelectFolders = true;
            m_showFiles = false;
            m_showLookInControl = false;
            // Text options start as empty strings, not null.
            m_lookInControlText = String.Empty;
            m_acceptButtonText = String.Empty;
            m_dialogCaption = String.Empty;
		}
	}
}
