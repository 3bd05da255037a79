using System;

namespace DynamoService
{
    /// <summary>
    /// A class accepts document specific options to control export dwf file behavior.
    /// </summary>
    [Serializable]
    public class RevitPublishOption
    {
        #region Member variables
        /// <summary>
        /// Every field is sent across the pipe as part of the serializable options object, so the
        /// helper must read the same shape.
        /// </summary>
        private bool m_ExportingArea;
        private bool m_ExportObjectData;
        private bool m_StopOnError;
        private int m_DrawingOrientation;
        /// <summary>
        /// The enum-backed settings are plain ints, so out-of-range values are not rejected here
        /// and go to the helper unchanged.
        /// </summary>
        private int m_RevitImageFormat;
        private int m_RevitImageQuality;
        private int m_RevitViewsSelectType;
        private int m_RevitPaperFormat;
        private int m_DwfType;
        #endregion

        /// <summary>
        ///  This is a constructor for RevitPublishOption
        /// </summary>
        public RevitPublishOption()
        {
            this.m_ExportingArea = false;
            this.m_ExportObjectData = false;
            this.m_StopOnError = false;
            // The defaults are 1 for orientation and DWF type and 0 for the other numbers; what
            // they mean is set by enums that are read elsewhere.
            this.m_DrawingOrientation = 1;
            this.m_RevitImageFormat = 0;
            this.m_RevitImageQuality = 0;
            this.m_RevitViewsSelectType = 0;
            this.m_RevitPaperFormat = 0;
            this.m_DwfType = 1;
        }

        /// <summary>
        /// Image type(RASTER or JPEG) in dwf extracted.
        /// this value can be set as what enum ImageFormatType defines.
        /// </summary>
        public int RevitImageFormat
        {
            get
            {
                return this.m_RevitImageFormat;
            }
            set
            {
                this.m_RevitImageFormat = value;
            }
        }

        /// <summary>
        /// The resolution of images in the dwf extracted.
        /// this value can be set as what enum ImageQualityType defines.
        /// </summary>
        public int RevitImageQuality
        {
            get
            {
                return this.m_RevitImageQuality;
            }
            set
            {
                this.m_RevitImageQuality = value;
            }
        }

        /// <summary>
        /// Using the Sheets of current revit document as the default export content or
        /// Using the visible views in current view as the export content.
        /// this value can be one of enume values that RevitViewSelectType defines.
        /// </summary>
        public int RevitViewsSelectType
        {
            get
            {
                return this.m_RevitViewsSelectType;
            }
            set
            {
                this.m_RevitViewsSelectType = value;
            }
        }

        /// <summary>
        /// The Paper format of the output dwf file.
        /// this value can be one of enume values that PaperFormatType defines.
        /// </summary>
        public int RevitPaperFormat
        {
            get
            {
                return this.m_RevitPaperFormat;
            }
            set
            {
                this.m_RevitPaperFormat = value;
            }
        }

        /// <summary>
        /// Whether or not to interpret expanded External Reference geometry and XREF elements as primitive entities.
        /// </summary>
        public bool ExportingArea
        {
            get
            {
                return this.m_ExportingArea;
            }
            set
            {
                this.m_ExportingArea = value;
            }
        }

        /// <summary>
        /// Whether or not to export extra BIM information in dwf file..
        /// for performance reason, it's false as default.
        /// </summary>
        public bool ExportObjectData
        {
            get
            {
                return this.m_ExportObjectData;
            }
            set
            {
                this.m_ExportObjectData = value;
            }
        }

        /// <summary>
        /// Whether or not to stop the export progress on error
        /// </summary>
        public bool StopOnError
        {
            get
            {
                return this.m_StopOnError;
            }
            set
            {
                this.m_StopOnError = value;
            }
        }

        /// <summary>
        /// whether or not to export Landscape dwf file.
        /// if it's not set to Landscape, then Portrait will be used.
        /// </summary>
        public int DrawingOrientation
        {
            get
            {
                return this.m_DrawingOrientation;
            }
            set
            {
                this.m_DrawingOrientation = value;
            }
        }

        /// <summary>
        /// The extracted DWF type.
        /// </summary>
        public int DwfType
        {
            // Stored without checks; the default is 1.
            get { return this.m_DwfType; }
            set { this.m_DwfType = value; }
        }
    }
}
