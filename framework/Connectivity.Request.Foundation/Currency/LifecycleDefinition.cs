using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> A lifecycle definition: its states and the transitions between them. </summary>
    public class LifecycleDefinition
    {
        public LifecycleDefinition(long id, string name, string displayName, string description,
            List<LifecycleState> states, List<LifecycleTransition> transitions, SysAclBeh systemAclBehavior)
        {
            Id = id;
            Name = name;
            DisplayName = displayName;
            Description = description;
            // The states are cloned, so that edits to one definition's states leave the other's alone.
            States = states != null ? states.Select(s => new LifecycleState(s.Id, s.Name, s.DisplayName, s.Description, s.Color, s.IsDefault,
                s.DefinitionId, s.UseStateBasedSecurity, s.ReleasedState, s.ObsoleteState, s.DisplayOrder, s.RestrictPurgeOption, s.Comments,
                s.ItemFileSecurity, s.FolderFileSecurity, s.IsIncludeExistingFileVer) { IsRollback = s.IsRollback }).ToList() : new List<LifecycleState>();
            Transitions = transitions != null ? new List<LifecycleTransition>(transitions) : new List<LifecycleTransition>();
            SystemAclBehavior = systemAclBehavior;
        }

        private static LifecycleDefinition s_none;
        private string m_originalDisplayName;

        /// <summary> Stands for "no lifecycle" (id 0) in the lists that offer one. </summary>
        public static LifecycleDefinition NoneDefinition
        {
            get { return s_none ?? (s_none = new LifecycleDefinition(0, "None", "None", string.Empty, null, null, SysAclBeh.NONE)); }
        }

        /// <summary> The display name the server holds, while DisplayName is being edited. </summary>
        public string OriginalDisplayName
        {
            get { return m_originalDisplayName ?? DisplayName; }
            set { m_originalDisplayName = value; }
        }

        public long Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public List<LifecycleState> States { get; set; }
        public List<LifecycleTransition> Transitions { get; set; }
        public SysAclBeh SystemAclBehavior { get; set; }

        /// <summary> The state new entities of this definition start in. </summary>
        public LifecycleState DefaultState
        {
            get { return States.FirstOrDefault(s => s.IsDefault) ?? States.FirstOrDefault(); }
        }

        public LifecycleState GetDefaultState()
        {
            return DefaultState;
        }

        public LifecycleState GetState(long stateId)
        {
            return States.FirstOrDefault(s => s.Id == stateId);
        }

        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary> Definitions read from the server at different times are the same definition: the same id. </summary>
        public override bool Equals(object obj)
        {
            LifecycleDefinition other = obj as LifecycleDefinition;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
