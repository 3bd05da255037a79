/*
 * Stores batch-plot stamp and watermark options as per-machine application preferences and copies
 * them onto Page objects before plotting. Each public property reads or writes one preference key
 * under one of three category names on every access, so the class itself caches nothing.
 * SetPlotStamp copies the stamp options onto a single page. SetWatermark branches on the stored
 * watermark type: it disables watermarks, applies the custom settings, or hands off to
 * SetWatermarkBasedOnProperty, which fetches one property value per distinct file version and
 * writes it as watermark text. Font-name getters pass through GetPersistedFontName, which checks
 * the stored name against the installed font families.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using System.Drawing.Text;
using Autodesk.DataManagement.Client.Framework.Forms.Services;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Common.BatchPlot;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Document;
using Connectivity.Request.Runtime;
namespace Connectivity.Explorer.BatchPlot
{
    /// <summary>
    /// Persists plot options into client machine and provides options to underlying Plot layer
    /// </summary>
    public class PlotOptionSettings
    {
        #region enums
        /// <summary>
        /// Stored as its integer value under the watermark type key; the getter casts whatever
        /// integer is stored back to this enum without checking that it is a named member.
        /// </summary>
        public enum WatermarkTypes
        {
            NoWatermark,

            /// <summary>
            /// Watermark text is driven by Watermark property setting in explorer
            /// </summary>
            PropertyBasedWatermark,

            /// <summary>
            /// Watermark is set via the sheet properties in BatchPlot dialog
            /// </summary>
            CustomWatermark
        };
        #endregion enums
        #region const
        /// <summary>
        /// Category names group preference keys, and every Get and Set call in this class passes a
        /// category together with a key name.
        /// </summary>
        const string CATEGORY = "Plot Options";
        const string CATEGORY_WATERMARK = "Custom Watermark Settings";
        const string CATEGORY_STAMP = "Stamp Settings";

        //plot options
        const string PLOT_VIA_DWF = "Plot via DWF";

        //stamp settings
        const string INCLUDE_STAMP = "Include plot stamp";

        //watermark settings
        const string WATERMARK_TYPE = "Watermark Type";

        //Stamp settings
        const string FILE_NAME = "File Name";
        const string SHEET_NAME = "Sheet Name";
        const string DATE_AND_TIME = "Date and Time";
        const string USER_NAME = "User Name";
        const string DEVICE_NAME = "Device Name";
        const string PAPER_SIZE = "Paper Size";
        const string PLOT_SCALE = "Plot Scale";
        const string STAMP_LOCATION = "Location";
        const string STAMP_ORIENTATION = "Orientation";
        const string STAMP_FONT = "Font";
        const string STAMP_COLOR_ARGB = "Color ARGB";
        const string STAMP_SIZE = "Size";

        //Custom Watermark settings
        const string CUSTOM_WM_LOCATION = "Custom Location";
        /// <summary>
        /// Custom and property-based watermark keys share CATEGORY_WATERMARK, so their prefixes are
        /// what keep the two sets of location, orientation, font, color and size apart.
        /// </summary>
        const string CUSTOM_WM_ORIENTATION = "Custom Orientation";
        const string CUSTOM_WM_FONT = "Custom Font";
        const string CUSTOM_WM_COLOR_ARGB = "Custom Color ARGB";
        const string CUSTOM_WM_SIZE = "Custom Size";
        //Property-based Watermark settings
        const string PROPERTY_BASED_WM_LOCATION = "Property-based Location";
        const string PROPERTY_BASED_WM_ORIENTATION = "Property-based Orientation";
        const string PROPERTY_BASED_WM_FONT = "Property-based Font";
        const string PROPERTY_BASED_WM_COLOR_ARGB = "Property-based Color ARGB";
        const string PROPERTY_BASED_WM_SIZE = "Property-based Size";
        const string TEXT = "Text";
        const string PROPERTY_BASED_KEY = "Property-based Key";
        #endregion const

        #region local funcs
        /// <summary>
        /// Reads the stored font name, defaulting to Tahoma when none is stored, and returns it
        /// only if an installed family has exactly that name (string.Equals is a case-sensitive
        /// ordinal comparison). Otherwise it overwrites the stored preference with the default
        /// control font's family name, so a font that is no longer installed is replaced in the
        /// stored settings.
        /// </summary>
        private static string GetPersistedFontName(string categoryName, string prefName)
        {
            //first load font
            string fontName = AppPreferences.Get(categoryName, prefName, "Tahoma");

            // InstalledFontFamilies builds a new InstalledFontCollection on each access, so every
            // call to this method enumerates the system fonts afresh.
            foreach (FontFamily family in InstalledFontFamilies)
            {
                if (family.Name.Equals(fontName))
                {
                    return fontName;
                }
            }

            //if it does not exist, means user removed that font - reset it to default font
            AppPreferences.Set(categoryName, prefName, Control.DefaultFont.FontFamily.Name);
            return AppPreferences.Get(categoryName, categoryName, Control.DefaultFont.FontFamily.Name);
        }
        #endregion local funcs

        #region  Public  Functions
        /// <summary>
        /// Wraps each installed family name in a combo-box item, in the order the font collection
        /// returns them, so an editor offers the same names that GetPersistedFontName accepts.
        /// </summary>
        public static List<ImageComboBoxItem> GetInstalledFontFamilies()
        { 
            List<ImageComboBoxItem> ret = new List<ImageComboBoxItem>();

            foreach(FontFamily fontFamily in InstalledFontFamilies)
            {
                ImageComboBoxItem field = new ImageComboBoxItem(fontFamily.Name);
                ret.Add(field);
            }

            return ret;
        }

        /// <summary>
        /// Applies watermark settings to all pages 
        /// </summary>
        /// <param name="pagesToSet">Pages to set</param>
        public static void SetWatermark(Page[] pagesToSet, bool refresh)
        {
            // A null array is ignored; null entries inside the array are skipped in every branch
            // below.
            if (pagesToSet == null) return;

            // The type is re-read from preferences on each call, so a change made through
            // WatermarkType takes effect on the next SetWatermark.
            switch(WatermarkType)
            {
                // Reached only when the stored integer is not one of the three named types; the
                // pages are then left unchanged.
                default:
                    break;
                case WatermarkTypes.NoWatermark:
                    for(int x = 0; x < pagesToSet.Length; x++)
                    {
                        var page = pagesToSet[x];

                        if(page!= null)
                        {
                            page.Watermark.Enabled = false;
                            // Handled receives the caller's refresh flag in every branch, as
                            // Stamp.Handled does in SetPlotStamp.
                            page.Watermark.Handled = refresh;
                        }
                    }
                    break;
                case WatermarkTypes.PropertyBasedWatermark:
                    SetWatermarkBasedOnProperty(pagesToSet, refresh);
                    break;
                case WatermarkTypes.CustomWatermark:
                    // Each property read here is a preference lookup, so every page triggers fresh
                    // reads of text, location, orientation, font, color and size.
                    for (int x = 0; x < pagesToSet.Length; x++)
                    {
                        var page = pagesToSet[x];

                        if (page != null)
                        {
                            page.Watermark.Enabled = true;
                            page.Watermark.Text = WatermarkText;
                            page.Watermark.Location = CustomWatermarkLocation;
                            page.Watermark.Orientation = CustomWatermarkOrientation;
                            page.Watermark.Font = CustomWatermarkFontName;
                            page.Watermark.Color = CustomWatermarkColor;
                            page.Watermark.Size = CustomWatermarkSize;                   
                            page.Watermark.Handled = refresh;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Gives every non-null page the property-based display settings with blank text, then
        /// groups the pages by the file version they plot so that one property query covers all of
        /// them and each version's value is copied to all its pages. For example, pages A and B
        /// plotting version 7 and page C plotting version 9 give pageMap {7: [A, B], 9: [C]} and
        /// docs [version 7, version 9].
        /// </summary>
        private static void SetWatermarkBasedOnProperty(Page[] pagesToSet, bool refresh)
        {

            if (pagesToSet == null) return;

            // pageMap and docs are built together: a version id enters pageMap at the same moment
            // its version object is appended to docs.
            Dictionary<long, List<Page>> pageMap = new Dictionary<long, List<Page>>();
            List<IEntity> docs = new List<IEntity>();
            for(int x=0; x < pagesToSet.Length; x++)
            {
                var page = pagesToSet[x];

                if (page != null)
                {
                   
                    //Set any other trivial watermark display items
                    page.Watermark.Text = string.Empty;
                    // Text starts blank, so a page whose version has no value, or any early return
                    // below, leaves the watermark enabled but empty.
                    page.Watermark.Enabled = true;
                    page.Watermark.Location = PropertyBasedWatermarkLocation;
                    page.Watermark.Orientation = PropertyBasedWatermarkOrientation;
                    page.Watermark.Font = PropertyBasedWatermarkFontName;
                    page.Watermark.Color = PropertyBasedWatermarkColor;
                    page.Watermark.Size = PropertyBasedWatermarkSize;                    
                    page.Watermark.Handled = refresh;

                   
                    //Track the file versions this is being plotted For
                    VaultPage vaultPage = page as VaultPage;

                    // The version id is the grouping key; docs receives the version object only on
                    // its first appearance, so it holds each distinct version once, in first-seen
                    // order.
                    long iterationId = vaultPage.PlotFile.FileVersion.VersionId;
                    if (!pageMap.ContainsKey(iterationId))
                    {
                        pageMap[iterationId] = new List<Page>();
                        docs.Add(vaultPage.PlotFile.FileVersion);
                    }

                    // Every page is appended to its version's list, including the page that
                    // created the entry, so several pages of one version all receive the same
                    // text.
                    pageMap[iterationId].Add(page);
                }
                    
            }

            //Obtain the property Definition for the key requested
            PropertyDefinition prop = FoundationRequestWrapper.GetPropertyDefinition(WatermarkPropBasedKey);
            // If the configured key resolves to no property definition, pages keep the blank,
            // enabled watermark set above.
            if (prop == null) return;

            // A property with a non-empty value list is treated as a list property, and its stored
            // values are matched against the list entries below.
            bool isList = prop.ValueList != null && prop.ValueList.Count > 0 ? true : false;
            List<PropertyDefinition> properties = new List<PropertyDefinition>();
            properties.Add(prop);

          
            // One request covers every distinct version and the single property definition.
            PropertyValues values = Document.RequestWrapper.GetPropertyValuesWrapper(docs, properties);
            // A null result also leaves every page with blank text.
            if (values == null) return;

            foreach(IEntity doc in docs)
            {
                // Versions that lack the property, or whose value is null, are skipped, so their
                // pages keep blank text.
                PropertyValue value = values.GetValues(doc).ContainsKey(prop) ? values.GetValues(doc)[prop] : null;
                if(value != null && value.Value != null)
                {
                    // For a non-list property the value's ToString result becomes the watermark
                    // text as it is.
                    string val = value.Value.ToString();
                    if(isList)
                    {
                        // Stored values are compared to list entries by their string form, and a
                        // match shows that entry's text; a value matching no entry is shown raw.
                        foreach(object item in prop.ValueList)
                        {
                            if (value.Value.ToString().Equals(item.ToString()))
                            {
                                val = item.ToString();
                            }
                        }
                    }

                    // docs holds FileVersion objects, so the cast recovers the same VersionId that
                    // was used as the pageMap key.
                    if (pageMap.ContainsKey(((Services.Document.FileVersion)doc).VersionId))
                    {                       
                        foreach (Page page in pageMap[((Services.Document.FileVersion)doc).VersionId])
                        {
                            // Overwrites the blank text set earlier; all pages that share the
                            // version receive identical text.
                            page.Watermark.Text = val;
                        }
                    }
                    


                }
            }
        }
        #endregion  Public  Functions

        #region  private properties

        #region app preferences
        private static System.Drawing.FontFamily[] InstalledFontFamilies
        {
            get { return new InstalledFontCollection().Families; }
        }
        
        /// <summary>
        /// A new preferences service is constructed on each access, so no service instance is kept
        /// between property calls.
        /// </summary>
        private static IApplicationPreferencesService AppPreferences
        {
            get { return new Autodesk.DataManagement.Addin.Framework.Configuration.ApplicationPreferencesService(); }
        }

        #endregion app preferences
        #endregion private properties

        #region public Properties
        /// <summary>
        /// Gets or sets whether to invoke the AutoCAD DWF driver instead of the standard driver
        /// </summary>
        public static bool PlotViaDwf
        {
            // Defaults to true when nothing has been stored.
            get { return AppPreferences.Get(CATEGORY, PLOT_VIA_DWF, true); }
            set { AppPreferences.Set(CATEGORY, PLOT_VIA_DWF, value); }
        }

        /// <summary>
        /// Gets or sets whether to include a plot stamp in the plot
        /// </summary>
        public static bool IncludePlotStamp
        {
            // Defaults to true; SetPlotStamp copies it to Stamp.Enabled, and the other stamp
            // options are still copied when it is false.
            get { return AppPreferences.Get(CATEGORY, INCLUDE_STAMP, true); }
            set { AppPreferences.Set(CATEGORY, INCLUDE_STAMP, value); }
        }

        /// <summary>
        /// Gets or sets the watermark type to use for the plot
        /// </summary>
        public static WatermarkTypes WatermarkType
        {
            // Persisted as an int; when nothing is stored the default is NoWatermark, which is 0
            // by its position as the first enum member.
            get { return (WatermarkTypes)AppPreferences.Get(CATEGORY, WATERMARK_TYPE, (int)WatermarkTypes.NoWatermark); }
            set { AppPreferences.Set(CATEGORY, WATERMARK_TYPE, (int)value); }
        }
        #endregion public Properties

        /// <summary>
        /// Sets the plot stamp options on the page
        /// </summary>
        /// <param name="page">The page object</param>
        public static void SetPlotStamp(Page page, bool refersh)
        {
            // Unlike SetWatermark, which ignores a null array, a null page throws here.
            if (page == null)
                throw new ArgumentNullException("page");

            page.Stamp.Enabled = IncludePlotStamp;
            page.Stamp.UseFileName = StampIncludeFileName;
            page.Stamp.UseSheetName = StampIncludeSheetName;
            page.Stamp.UseDateTime = StampIncludeDateTime;
            page.Stamp.UseUserName = StampIncludeUserName;
            page.Stamp.UseDeviceName = StampIncludeDeviceName;
            page.Stamp.UsePaperSize = StampIncludePaperSize;
            page.Stamp.UsePlotScale = StampIncludePlotScale;

            page.Stamp.Location = StampLocation;
            page.Stamp.Orientation = StampOrientation;
            page.Stamp.Font = StampFontName;
            page.Stamp.Color = StampColor;
            page.Stamp.Size = StampSize;
            // The user name comes from the current connection rather than from preferences, so a
            // connection must be open when this runs.
            page.Stamp.UserName = ConnectionManager.Instance.Connection.UserName;
            // Handled records the caller's refersh flag, as Watermark.Handled does in
            // SetWatermark.
            page.Stamp.Handled = refersh;
        }

        #region Plot Stamp
        public static bool StampIncludeFileName
        {
            // Each stamp include flag has its own default: file name, date and time and plot scale
            // default to true; sheet name, user name, device name and paper size default to false.
            get { return AppPreferences.Get(CATEGORY_STAMP, FILE_NAME, true); }
            set { AppPreferences.Set(CATEGORY_STAMP, FILE_NAME, value); }
        }

        public static bool StampIncludeSheetName
        {
            get { return AppPreferences.Get(CATEGORY_STAMP, SHEET_NAME, false); }
            set { AppPreferences.Set(CATEGORY_STAMP, SHEET_NAME, value); }
        }

        public static bool StampIncludeDateTime
        {
            get { return AppPreferences.Get(CATEGORY_STAMP, DATE_AND_TIME, true); }
            set { AppPreferences.Set(CATEGORY_STAMP, DATE_AND_TIME, value); }
        }
        
        public static bool StampIncludeUserName
        {
            get { return AppPreferences.Get(CATEGORY_STAMP, USER_NAME, false); }
            set { AppPreferences.Set(CATEGORY_STAMP, USER_NAME, value); }
        }
        
        public static bool StampIncludeDeviceName
        {
            get { return AppPreferences.Get(CATEGORY_STAMP, DEVICE_NAME, false); }
            set { AppPreferences.Set(CATEGORY_STAMP, DEVICE_NAME, value); }
        }

        public static bool StampIncludePaperSize
        {
            get { return AppPreferences.Get(CATEGORY_STAMP, PAPER_SIZE, false); }
            set { AppPreferences.Set(CATEGORY_STAMP, PAPER_SIZE, value); }
        }

        public static bool StampIncludePlotScale
        {
            get { return AppPreferences.Get(CATEGORY_STAMP, PLOT_SCALE, true); }
            set { AppPreferences.Set(CATEGORY_STAMP, PLOT_SCALE, value); }
        }

        public static Stamp.StampLocation StampLocation
        {
            // Enum options are stored as ints and cast back without a range check; the default
            // location is BottomLeft.
            get { return (Stamp.StampLocation)AppPreferences.Get(CATEGORY_STAMP, STAMP_LOCATION, (int)Stamp.StampLocation.BottomLeft); }
            set { AppPreferences.Set(CATEGORY_STAMP, STAMP_LOCATION, ((int)value)); }
        }

        public static Stamp.StampOrientation StampOrientation
        {
            get { return (Stamp.StampOrientation)AppPreferences.Get(CATEGORY_STAMP, STAMP_ORIENTATION, (int)Stamp.StampOrientation.Horizontal); }
            set { AppPreferences.Set(CATEGORY_STAMP, STAMP_ORIENTATION, ((int)value)); }
        }

        public static string StampFontName
        {
            // Reads go through GetPersistedFontName, so a stored font that is no longer installed
            // gets replaced, while the setter stores any string without checking it.
            get { return GetPersistedFontName(CATEGORY_STAMP, STAMP_FONT); }
            set { AppPreferences.Set(CATEGORY_STAMP, STAMP_FONT, value); }
        }

        public static Color StampColor
        {
            get
            {
                // Colors persist as one packed ARGB int. Color.Black has A=255 and R=G=B=0, which
                // is 0xFF000000 and is stored as the signed value -16777216; Color.FromArgb
                // unpacks it back into the same four channels.
                int argb = AppPreferences.Get(CATEGORY_STAMP, STAMP_COLOR_ARGB, Color.Black.ToArgb());
                return Color.FromArgb(argb);
            }

            set
            {
                int argb = value.ToArgb();
                AppPreferences.Set(CATEGORY_STAMP, STAMP_COLOR_ARGB, argb);
            }
        }

        public static Stamp.StampSize StampSize
        {
            // Defaults to Decimal100 when nothing has been stored.
            get { return (Stamp.StampSize)AppPreferences.Get(CATEGORY_STAMP, STAMP_SIZE, (int)Stamp.StampSize.Decimal100); }
            set { AppPreferences.Set(CATEGORY_STAMP, STAMP_SIZE, (int)value); }
        }
        #endregion Plot Stamp

        #region Watermark settings
        /// <summary>
        /// Gets or sets the current watermark location
        /// </summary>
        public static Watermark.WatermarkLocation CustomWatermarkLocation
        {
            // Defaults are Bottom location, DiagonalAligned orientation, black color and
            // Decimal200 size; the property-based settings below use the same defaults but are
            // stored under separate keys.
            get { return (Watermark.WatermarkLocation)AppPreferences.Get(CATEGORY_WATERMARK, CUSTOM_WM_LOCATION, (int)Watermark.WatermarkLocation.Bottom); }
            set { AppPreferences.Set(CATEGORY_WATERMARK, CUSTOM_WM_LOCATION, (int)value); }
        }

        public static Watermark.WatermarkOrientation CustomWatermarkOrientation
        {
            get { return (Watermark.WatermarkOrientation)AppPreferences.Get(CATEGORY_WATERMARK, CUSTOM_WM_ORIENTATION, (int)Watermark.WatermarkOrientation.DiagonalAligned); }
            set { AppPreferences.Set(CATEGORY_WATERMARK, CUSTOM_WM_ORIENTATION, (int)value); }
        }

        public static string CustomWatermarkFontName
        { 
            // Same validation path as StampFontName, but reading the custom watermark font key.
            get { return GetPersistedFontName(CATEGORY_WATERMARK, CUSTOM_WM_FONT); }
            set { AppPreferences.Set(CATEGORY_WATERMARK, CUSTOM_WM_FONT, value); }
        }

        public static Color CustomWatermarkColor
        {
            get
            {
                int argb = AppPreferences.Get(CATEGORY_WATERMARK, CUSTOM_WM_COLOR_ARGB, Color.Black.ToArgb());
                return Color.FromArgb(argb);
            }

            set
            {
                int argb = value.ToArgb();
                AppPreferences.Set(CATEGORY_WATERMARK, CUSTOM_WM_COLOR_ARGB, argb);
            }
        }

        public static Watermark.WatermarkSize CustomWatermarkSize
        {
            get { return (Watermark.WatermarkSize)AppPreferences.Get(CATEGORY_WATERMARK, CUSTOM_WM_SIZE, (int)Watermark.WatermarkSize.Decimal200); }
            set { AppPreferences.Set(CATEGORY_WATERMARK, CUSTOM_WM_SIZE, (int)value); }
        }

        /// <summary>
        /// Gets or sets the current watermark location for Watermark type of Property-Based
        /// </summary>
        public static Watermark.WatermarkLocation PropertyBasedWatermarkLocation
        {
            // Read by SetWatermarkBasedOnProperty once for every non-null page on each call.
            get { return (Watermark.WatermarkLocation)AppPreferences.Get(CATEGORY_WATERMARK, PROPERTY_BASED_WM_LOCATION, (int)Watermark.WatermarkLocation.Bottom); }
            set { AppPreferences.Set(CATEGORY_WATERMARK, PROPERTY_BASED_WM_LOCATION, (int)value); }
        }

        public static Watermark.WatermarkOrientation PropertyBasedWatermarkOrientation
        {
            get { return (Watermark.WatermarkOrientation)AppPreferences.Get(CATEGORY_WATERMARK, PROPERTY_BASED_WM_ORIENTATION, (int)Watermark.WatermarkOrientation.DiagonalAligned); }
            set { AppPreferences.Set(CATEGORY_WATERMARK, PROPERTY_BASED_WM_ORIENTATION, (int)value); }
        }

        public static string PropertyBasedWatermarkFontName
        {
            get { return GetPersistedFontName(CATEGORY_WATERMARK, PROPERTY_BASED_WM_FONT); }
            set { AppPreferences.Set(CATEGORY_WATERMARK, PROPERTY_BASED_WM_FONT, value); }
        }

        public static Color PropertyBasedWatermarkColor
        {
            get
            {
                int argb = AppPreferences.Get(CATEGORY_WATERMARK, PROPERTY_BASED_WM_COLOR_ARGB, Color.Black.ToArgb());
                return Color.FromArgb(argb);
            }

            set
            {
                int argb = value.ToArgb();
                AppPreferences.Set(CATEGORY_WATERMARK, PROPERTY_BASED_WM_COLOR_ARGB, argb);
            }
        }

        public static Watermark.WatermarkSize PropertyBasedWatermarkSize
        {
            get { return (Watermark.WatermarkSize)AppPreferences.Get(CATEGORY_WATERMARK, PROPERTY_BASED_WM_SIZE, (int)Watermark.WatermarkSize.Decimal200); }
            set { AppPreferences.Set(CATEGORY_WATERMARK, PROPERTY_BASED_WM_SIZE, (int)value); }
        }

        public static string WatermarkText
        {
            // Read by the CustomWatermark branch of SetWatermark; defaults to an empty string.
            get { return AppPreferences.Get(CATEGORY_WATERMARK, TEXT, string.Empty); }
            set { AppPreferences.Set(CATEGORY_WATERMARK, TEXT, value); }
        }
    
        public static string WatermarkPropBasedKey
        {
            // The default key passed to FoundationRequestWrapper.GetPropertyDefinition is
            // "State(Ver)"; a key that resolves to no definition makes SetWatermarkBasedOnProperty
            // stop with blank watermark text.
            get { return AppPreferences.Get(CATEGORY_WATERMARK, PROPERTY_BASED_KEY, "State(Ver)"); }
            set { AppPreferences.Set(CATEGORY_WATERMARK, PROPERTY_BASED_KEY, value); }
        }

        #endregion Watermark settings

    }
}
