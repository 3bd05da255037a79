namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Record the option info when Revit link a sub file for current Revit file.
    /// </summary>
    public class LinkOption
    {
        #region Constructor
        /// <summary>
        /// Construtor
        /// </summary>
        public LinkOption()
        {
            // Starts as Unknown, so a caller must pick a link type before the option is useful.
            this.LinkOpType = LinkOptionType.Unknown;
            // Revit links default to center-to-center placement.
            this.RVTLinkPos = RVTLinkPosition.A_Center2Center;
            
            // CAD defaults are preserved colors, center-to-center placement, auto-detected units
            // and all layers.
            this.CADLinkColor = CADLinkColors.Preserve;
            this.CADLinkPos = CADLinkPosition.A_Center2Center;
            this.CADLinkUnit = RevitAddinUtils.CADLinkUnit.AutoDetect;
            this.CADLinkLayer = RevitAddinUtils.CADLinkLayer.All;
            // Empty rather than null, so callers can read it without a null check while the layer
            // choice is All.
            this.CADLinkLayerSpecify = string.Empty;
            // A custom scale of 1.0 leaves the import at its native size.
            this.CADLinkCustomScale = 1.0d;
            // Null means no view is fixed in advance for placing the CAD link.
            this.CADLinkPlaceView = null;
            // Orient-to-view and line correction both start switched on.
            this.CADLinkOrientToView = true;
            this.CADLinkCorrectLine = true;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Selects which group of options below applies; the RVT and CAD options are kept side by
        /// side on one object.
        /// </summary>
        public LinkOptionType LinkOpType { get; set; }

        /// <summary>
        /// For Revit link option, use this choice to decide where to place the link file.
        /// </summary>
        public RVTLinkPosition RVTLinkPos { get; set; }

        /// <summary>
        /// For Revit link option, use this choice to decide the workset for the link file.
        /// </summary>
        public RVTLinkWorkSet RVTLinkWS { get; set; }

        /// <summary>
        /// For Revit link option, use this choice to decide which site to use for the link file.
        /// </summary>
        public Func<List<string>, string> RVTSelectSiteHandler { get; set; }

        /// <summary>
        /// For Revit link option, use this to input some messages.
        /// </summary>
        public Func<string, string, bool> RVTMessageYesNoBoxHandler { get; set; }

        /// <summary>
        /// For Revit link option, use this to input some messages.
        /// </summary>
        public Func<string, string, bool> RVTMessageBoxHandler { get; set; }

        /// <summary>
        /// For Revit link option, use this choice to decide model view for sheet.
        /// </summary>
        public Func<List<string>, string> RVTSelectModelViewHandler { get; set; }

        /// <summary>
        /// For Revit link option, use this choice to decide a sheet set for a model view.
        /// </summary>
        public Func<List<string>, List<string>> RVTSelectModelSheetsHandler { get; set; }

        /// <summary>
        /// For Revit link option, use this choice to decide sheet sets for DWF Markups to be linked to.
        /// </summary>
        public Func<List<string>, List<string>, List<string>> RVTLinkDwfMarkupsToRevitSheetsHandler { get; set; }

        /// <summary>
        /// For CAD link option, use this choice to decide Model Layer to be displayed for links
        /// </summary>
        public Func<List<string>, List<string>> RVTSelectCADModelLayersHandler { get; set; }

        /// <summary>
        /// Indicates whether it is for link command.
        /// </summary>
        public bool IsLinkCommand { get; set; }

        /// <summary>
        /// For CAD link option, use this choice to decide the color of the link file.
        /// </summary>
        public CADLinkColors CADLinkColor { get; set; }

        /// <summary>
        /// For CAD link option, use this choice to decide where to place link file.
        /// </summary>
        public CADLinkPosition CADLinkPos { get; set; }

        /// <summary>
        /// For CAD link option, use this choice to decide the layer to be display.
        /// </summary>
        public CADLinkLayer CADLinkLayer { get; set; }

        /// <summary>
        /// For CAD link option, use this choice to decide the units for link file.
        /// </summary>
        public CADLinkUnit CADLinkUnit { get; set; }

        /// <summary>
        /// For CAD Link option, use this string to record the specify layer names.
        /// </summary>
        public string CADLinkLayerSpecify { get; set; }

        /// <summary>
        /// For CAD Link option, use this choice to decide the link scale.
        /// </summary>
        public double CADLinkCustomScale { get; set; }

        /// <summary>
        /// For CAD Link option, use this choice to decide the place view while the local version does not exist .
        /// This is only for internal usage. Do not use this gui in UI!
        /// </summary>
        public Autodesk.Revit.DB.View CADLinkPlaceView { get; set; }

        /// <summary>
        /// For CAD Link option, use this choice to decide whether to arrange to current view.
        /// </summary>
        public bool CADLinkOrientToView { get; set; }

        /// <summary>
        /// For CAD Link option, use this choice to decide whether to correct lines or not.
        /// </summary>
        public bool CADLinkCorrectLine { get; set; }
        #endregion
    }
}
