namespace Autodesk.DataManagement.Client.ExtensionHandler.Inventor
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ApprenticeResource
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ApprenticeResource()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Autodesk.DataManagement.Client.ExtensionHandler.Inventor.ApprenticeResource", typeof(ApprenticeResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string FileNeedsToBeMigrated
        {
            get
            {
                return ResourceManager.GetString("FileNeedsToBeMigrated", resourceCulture);
            }
        }

        internal static string RedirStreamNewRedirIpjPathFailure
        {
            get
            {
                return ResourceManager.GetString("RedirStreamNewRedirIpjPathFailure", resourceCulture);
            }
        }

        internal static string RedirStreamPreviousRedirIpjPathFailure
        {
            get
            {
                return ResourceManager.GetString("RedirStreamPreviousRedirIpjPathFailure", resourceCulture);
            }
        }

        internal static string RenameNoDocToSave
        {
            get
            {
                return ResourceManager.GetString("RenameNoDocToSave", resourceCulture);
            }
        }

        internal static string RenameOpenTwoApprenticeDocs
        {
            get
            {
                return ResourceManager.GetString("RenameOpenTwoApprenticeDocs", resourceCulture);
            }
        }

        internal static string RowNameNotModifiable
        {
            get
            {
                return ResourceManager.GetString("RowNameNotModifiable", resourceCulture);
            }
        }
    }
}
