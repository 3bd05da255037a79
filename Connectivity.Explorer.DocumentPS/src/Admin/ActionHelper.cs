namespace Connectivity.Explorer.DocumentPS.Admin
{
    using System;

    /// <summary>
    /// Class ActionHelper
    /// </summary>
    /// <seealso cref="System.Object" />
    [Serializable]
    public class ActionHelper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActionHelper"/> class.
        /// </summary>
        /// <param name="ischecked">if set to <c>true</c> [ischecked].</param>
        /// <param name="action">The action.</param>
        public ActionHelper(bool ischecked, string action)
        {
            // This overload never sets EntityTypes, so it stays at the enum's default value of
            // zero; TypeString stays null and flags stays 0 unless a caller assigns them
            // afterwards.
            this.IsChecked = ischecked;
            // The action text is stored as passed, with no null or empty check.
            this.ActionString = action;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionHelper"/> class.
        /// </summary>
        /// <param name="types">The types.</param>
        public ActionHelper(EditTransitionDialog.EntityTypes types)
        {
            // Only the entity kind is set here, so IsChecked starts false, ActionString and
            // TypeString start null, and flags starts at 0; readers of the text must allow for
            // null.
            this.EntityTypes = types;
        }

        /// <summary>
        /// Gets or sets the type string.
        /// </summary>
        /// <value>The type string.</value>
        public string TypeString { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is checked.
        /// </summary>
        /// <value><c>true</c> if this instance is checked; otherwise, <c>false</c>.</value>
        public bool IsChecked { get; set; }

        /// <summary>
        /// Gets or sets the action string.
        /// </summary>
        /// <value>The action string.</value>
        public string ActionString { get; set; }

        /// <summary>
        /// Gets or sets the flags.
        /// </summary>
        /// <value>The flags.</value>
        public int flags { get; set; }

        /// <summary>
        /// Gets or sets the entity types.
        /// </summary>
        /// <value>The entity types.</value>
        public EditTransitionDialog.EntityTypes EntityTypes { get; set; }
    }
}
