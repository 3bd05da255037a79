/*
 * Holds one state of a lifecycle definition as plain settable properties: identity, display text
 * and color, security choices, release and obsolete flags, purge option and comments. The full
 * constructor stores each value as given except Comments, which it copies. LifecycleDefinition
 * clones its states through that constructor and then sets IsRollback on its own, since the
 * constructor takes no rollback flag. Any property added here must be passed through that clone
 * too, or cloned states lose it.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> One state of a lifecycle definition. </summary>
    public class LifecycleState
    {
        /// <summary>
        /// Only Comments is set, so the other properties keep their defaults: Id 0, null names,
        /// RestrictPurgeOption IncludeNone and both file-security types NotSet.
        /// </summary>
        public LifecycleState()
        {
            Comments = new List<string>();
        }

        public LifecycleState(long id, string name, string displayName, string description, Color color, bool isDefault,
            long definitionId, bool useStateBasedSecurity, bool releasedState, bool obsoleteState, int displayOrder,
            RestrictPurgeOption restrictPurgeOption, List<string> comments, ItemFileSecurityType itemFileSecurity,
            FolderFileSecurityType folderFileSecurity, bool isIncludeExistingFileVer)
        {
            Id = id;
            Name = name;
            DisplayName = displayName;
            Description = description;
            Color = color;
            IsDefault = isDefault;
            DefinitionId = definitionId;
            UseStateBasedSecurity = useStateBasedSecurity;
            ReleasedState = releasedState;
            ObsoleteState = obsoleteState;
            DisplayOrder = displayOrder;
            RestrictPurgeOption = restrictPurgeOption;
            // The copy keeps later edits to this state's comments out of the caller's list; a null
            // list becomes an empty one.
            Comments = comments != null ? new List<string>(comments) : new List<string>();
            ItemFileSecurity = itemFileSecurity;
            FolderFileSecurity = folderFileSecurity;
            IsIncludeExistingFileVer = isIncludeExistingFileVer;
        }

        private string m_originalDisplayName;

        /// <summary> The display name the server holds, while DisplayName is being edited. </summary>
        public string OriginalDisplayName
        {
            // Until a value is set, this reads the current DisplayName, so it follows every edit;
            // setting null restores that fallback.
            get { return m_originalDisplayName ?? DisplayName; }
            set { m_originalDisplayName = value; }
        }

        /// <summary> Whether the state is one a rollback returns to. </summary>
        public bool IsRollback { get; set; }

        public long Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public Color Color { get; set; }
        public bool IsDefault { get; set; }
        public long DefinitionId { get; set; }
        public bool UseStateBasedSecurity { get; set; }
        public bool ReleasedState { get; set; }
        public bool ObsoleteState { get; set; }
        public int DisplayOrder { get; set; }
        public RestrictPurgeOption RestrictPurgeOption { get; set; }
        public List<string> Comments { get; set; }
        public ItemFileSecurityType ItemFileSecurity { get; set; }
        public FolderFileSecurityType FolderFileSecurity { get; set; }
        public bool IsIncludeExistingFileVer { get; set; }

        public override string ToString()
        {
            // Lists and combo boxes show the display name, not the system name.
            return DisplayName;
        }
    }
}
