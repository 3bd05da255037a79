namespace DWFLibrary
{
    /// <summary>The publish-option model's strings (Resource.resx): the keys its options read.</summary>
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("DWFLibrary.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string publishOptionAllSheets
        {
            get { return ResourceManager.GetString("publishOptionAllSheets"); }
        }

        internal static string publishOptionBasic
        {
            get { return ResourceManager.GetString("publishOptionBasic"); }
        }

        internal static string publishOptionComplete
        {
            get { return ResourceManager.GetString("publishOptionComplete"); }
        }

        internal static string publishOptionCustom
        {
            get { return ResourceManager.GetString("publishOptionCustom"); }
        }

        internal static string publishOptionDWF
        {
            get { return ResourceManager.GetString("publishOptionDWF"); }
        }

        internal static string publishOptionDWFType
        {
            get { return ResourceManager.GetString("publishOptionDWFType"); }
        }

        internal static string publishOptionDWFx
        {
            get { return ResourceManager.GetString("publishOptionDWFx"); }
        }

        internal static string publishOptionEnableMarkUpEdit
        {
            get { return ResourceManager.GetString("publishOptionEnableMarkUpEdit"); }
        }

        internal static string publishOptionEnableMarkUps
        {
            get { return ResourceManager.GetString("publishOptionEnableMarkUps"); }
        }

        internal static string publishOptionEnableMeasure
        {
            get { return ResourceManager.GetString("publishOptionEnableMeasure"); }
        }

        internal static string publishOptionEnablePrint
        {
            get { return ResourceManager.GetString("publishOptionEnablePrint"); }
        }

        internal static string publishOptionInclude3DModel
        {
            get { return ResourceManager.GetString("publishOptionInclude3DModel"); }
        }

        internal static string publishOptionIncludeBlankProperties
        {
            get { return ResourceManager.GetString("publishOptionIncludeBlankProperties"); }
        }

        internal static string publishOptionIncludeSheetTables
        {
            get { return ResourceManager.GetString("publishOptionIncludeSheetTables"); }
        }

        internal static string publishOptionOverrideSheetColor
        {
            get { return ResourceManager.GetString("publishOptionOverrideSheetColor"); }
        }

        internal static string publishOptionPublishMode
        {
            get { return ResourceManager.GetString("publishOptionPublishMode"); }
        }

        internal static string publishOptionSheetColor
        {
            get { return ResourceManager.GetString("publishOptionSheetColor"); }
        }

        internal static string publishOptionShowExcludedSheets
        {
            get { return ResourceManager.GetString("publishOptionShowExcludedSheets"); }
        }

        internal static string publishOptionInvR2015_2D
        {
            get { return ResourceManager.GetString("publishOptionInvR2015_2D"); }
        }

        internal static string publishOptionInvR2015_3D
        {
            get { return ResourceManager.GetString("publishOptionInvR2015_3D"); }
        }

        internal static string publishOptionInvR2016_2D
        {
            get { return ResourceManager.GetString("publishOptionInvR2016_2D"); }
        }

        internal static string publishOptionInvR2016_3D
        {
            get { return ResourceManager.GetString("publishOptionInvR2016_3D"); }
        }

        internal static string publishOptionInvR2017_2D
        {
            get { return ResourceManager.GetString("publishOptionInvR2017_2D"); }
        }

        internal static string publishOptionInvR2017_3D
        {
            get { return ResourceManager.GetString("publishOptionInvR2017_3D"); }
        }

        internal static string publishOptionInvR2024_2D
        {
            get { return ResourceManager.GetString("publishOptionInvR2024_2D"); }
        }

        internal static string publishOptionInvR2024_3D
        {
            get { return ResourceManager.GetString("publishOptionInvR2024_3D"); }
        }

        internal static string publishOptionInvR2025_2D
        {
            get { return ResourceManager.GetString("publishOptionInvR2025_2D"); }
        }

        internal static string publishOptionInvR2025_3D
        {
            get { return ResourceManager.GetString("publishOptionInvR2025_3D"); }
        }

        internal static string publishOptionInvR2026_2D
        {
            get { return ResourceManager.GetString("publishOptionInvR2026_2D"); }
        }

        internal static string publishOptionInvR2026_3D
        {
            get { return ResourceManager.GetString("publishOptionInvR2026_3D"); }
        }
    }
}
