/*
 * Fixed English texts, each served by a static read-only property that returns the same literal on
 * every call. The texts holding {0} are format patterns, so a caller must fill in one value before
 * showing them.
 */
namespace Connectivity.Explorer.Document
{
    /// <summary> The strings of the attachment, edit-properties and error dialogs that the document features show. </summary>
    public partial class Resource
    {
        public static string errorDlgTitle { get { return "Error"; } }

        public static string editPropertiesSuccess { get { return "The properties were updated."; } }

        public static string permissionsCloakedObjects { get { return "You do not have permission to see this object."; } }

        /// <summary>
        /// The value placed in {0} names the checked-out object; used unformatted, the braces would
        /// show as they stand.
        /// </summary>
        public static string attachFileIsCheckedOut { get { return "'{0}' is checked out; its attachments cannot be changed."; } }

        public static string checkoutForAttachments { get { return "Checked out to change attachments"; } }

        public static string attachFilesTitle { get { return "Attach Files"; } }

        public static string attachRestrictDependantswFile { get { return "Files that '{0}' depends on cannot be attached to it."; } }

        public static string attachRestrictionTitle { get { return "Attachment Restriction"; } }

        /// <summary>
        /// {0} is filled by the caller; this one-item text has a separate plural counterpart below
        /// that takes no argument.
        /// </summary>
        public static string attachRestrictionInfo { get { return "The file cannot be attached: {0}"; } }

        public static string attachRestrictionTitlePlural { get { return "Attachment Restrictions"; } }

        /// <summary>
        /// The plural texts carry no placeholder, so the refused files are shown through the
        /// listing text instead.
        /// </summary>
        public static string attachRestrictionInfoPlural { get { return "Some files cannot be attached."; } }

        public static string attachRestrictionWarning { get { return "The files listed below are left out."; } }

        public static string attachRestrictionListing { get { return "Restricted files:"; } }
    }
}
