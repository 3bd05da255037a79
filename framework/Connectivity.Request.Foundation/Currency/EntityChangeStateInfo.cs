

/*
 * Describes one entity's row in a change-state command. The _Const interface exposes source and
 * target definition and state for reading, and the other interface adds setters. The abstract
 * class holds the row and leaves category and lifecycle info to subclasses. A row starts with its
 * target equal to its source and is marked affected. SetToDefinition moves the target to the new
 * definition's default state.
 */
namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> The read side of one entity's row in the change-state command. </summary>
    public interface IEntityChangeStateInfo_Const
    {
        IEntity Entity { get; }
        LifecycleDefinition FromDefinition { get; }
        LifecycleState FromState { get; }
        LifecycleDefinition ToDefinition { get; }
        LifecycleState ToState { get; }
        long ToDefinitionId { get; }
        long ToStateId { get; }
        long FromDefinitionId { get; }
        long FromStateId { get; }
        bool AffectedByCommand { get; }
        bool IsCloaked { get; }
        bool IsCheckedOut { get; }
        bool IsDesignVisualizationFile { get; }
        bool IsNonTipFileVersion { get; }
        ICategoryInfo CategoryInfo { get; }
        ILifecycleInfo LifecycleInfo { get; }
        bool IsDefinitionChanged();
        bool IsValid();
    }

    /// <summary> One entity's row in the change-state command: where it is and where it goes. </summary>
    public interface IEntityChangeStateInfo : IEntityChangeStateInfo_Const
    {
        void SetToDefinition(LifecycleDefinition toDefinition);
        void SetToState(LifecycleState toState);
        void SetAffectedByCommand(bool affectedByCommand);
    }

    /// <summary>
    /// The shared part of a change-state row. A new definition starts at its default state; the
    /// row is valid once it has a target state.
    /// </summary>
    public abstract class EntityChangeStateInfo : IEntityChangeStateInfo
    {
        /// <summary>
        /// A new row targets where the entity already is and counts as affected, so an untouched
        /// row means no change.
        /// </summary>
        protected EntityChangeStateInfo(LifecycleDefinition definition, LifecycleState state, IEntity entity)
        {
            FromDefinition = definition;
            FromState = state;
            ToDefinition = definition;
            ToState = state;
            Entity = entity;
            AffectedByCommand = true;
        }

        public IEntity Entity { get; private set; }
        public LifecycleDefinition FromDefinition { get; private set; }
        public LifecycleState FromState { get; private set; }
        public LifecycleDefinition ToDefinition { get; private set; }
        public LifecycleState ToState { get; private set; }
        public bool AffectedByCommand { get; private set; }
        /// <summary>
        /// A row with no entity counts as cloaked.
        /// </summary>
        public bool IsCloaked { get { return Entity == null; } }

        /// <summary>
        /// The id is 0 when there is no definition and -1 when there is no state, so rows missing
        /// either still give comparable ids.
        /// </summary>
        public long ToDefinitionId { get { return ToDefinition != null ? ToDefinition.Id : 0; } }
        public long ToStateId { get { return ToState != null ? ToState.Id : -1; } }
        public long FromDefinitionId { get { return FromDefinition != null ? FromDefinition.Id : 0; } }
        public long FromStateId { get { return FromState != null ? FromState.Id : -1; } }

        public virtual bool IsCheckedOut { get { return false; } }
        public virtual bool IsDesignVisualizationFile { get { return false; } }
        public virtual bool IsNonTipFileVersion { get { return false; } }
        public abstract ICategoryInfo CategoryInfo { get; }
        public abstract ILifecycleInfo LifecycleInfo { get; }

        public bool IsDefinitionChanged()
        {
            // Ids are compared, not objects, so a missing definition on both sides counts as 0 and
            // is unchanged.
            long fromId = FromDefinition != null ? FromDefinition.Id : 0;
            return ToDefinitionId != fromId;
        }

        public bool IsValid()
        {
            // A row is valid only once it has a target state. Clearing the definition, or a
            // definition giving no default state, leaves the row invalid until SetToState is
            // called.
            return ToState != null;
        }

        public void SetToDefinition(LifecycleDefinition toDefinition)
        {
            ToDefinition = toDefinition;
            // Changing the definition drops any chosen state, so SetToState must come after
            // SetToDefinition.
            ToState = toDefinition != null ? toDefinition.GetDefaultState() : null;
        }

        public void SetToState(LifecycleState toState)
        {
            ToState = toState;
        }

        public void SetAffectedByCommand(bool affectedByCommand)
        {
            AffectedByCommand = affectedByCommand;
        }
    }
}
