namespace Connectivity.Explorer.Foundation
{
    /// <summary> The strings of the foundation's administration lists and dialogs. </summary>
    public partial class Resource
    {
        /// <summary> Between the checked values a checked combo box shows. </summary>
        public static string CheckedComboBox_ItemSeparator { get { return ", "; } }

        public static string NoneSelected { get { return "(None)"; } }

        public static string DeletePropDefRestrictionsTitle { get { return "Delete Property Definition"; } }

        public static string DeletePropDefRestrictionsInfo { get { return "The property definitions below cannot be deleted."; } }
    }
}
