namespace JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml
{
    /// <summary>
    /// The messages of this library (Resource.resx beside this file).
    /// </summary>
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>The provider's icon (none ships: the host shows its default).</summary>
        internal static System.Drawing.Icon file
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("file"); }
        }

        internal static string InvalidId
        {
            get { return ResourceManager.GetString("InvalidId"); }
        }

        internal static string InvalidPropertySetId
        {
            get { return ResourceManager.GetString("InvalidPropertySetId"); }
        }

        internal static string PropertyDataTypeDefNotFound
        {
            get { return ResourceManager.GetString("PropertyDataTypeDefNotFound"); }
        }

        internal static string PropertyDefinitionNotFound
        {
            get { return ResourceManager.GetString("PropertyDefinitionNotFound"); }
        }

        internal static string StringBooleanNotRecognized
        {
            get { return ResourceManager.GetString("StringBooleanNotRecognized"); }
        }

        internal static string UpdatePropertyFailed_EmptyOrNullValue
        {
            get { return ResourceManager.GetString("UpdatePropertyFailed_EmptyOrNullValue"); }
        }

        internal static string UpdatePropertyFailed_InvalidIntegerValue
        {
            get { return ResourceManager.GetString("UpdatePropertyFailed_InvalidIntegerValue"); }
        }

        internal static string UpdatePropertyFailed_UpdateNotSupported
        {
            get { return ResourceManager.GetString("UpdatePropertyFailed_UpdateNotSupported"); }
        }
    }
}
