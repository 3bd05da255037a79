/*
 * Defines the questions a relationship grid asks about each entity, and a base answer set driven
 * by an EntityRestrictionManager. Each query finds the first unsuppressed restriction held for
 * that exact entity object. Whether one exists decides the color, the lock and the initial check
 * state, and its message becomes the tooltip. Subclasses override the virtual members to change
 * single answers.
 */
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;

namespace Connectivity.Explorer.Document
{
    /// <summary>How a command's relationship grid shows each entity: look, tooltip, check box and the views offered.</summary>
    public interface IEntityLookAndFeelCustomizer
    {
        bool IsThemed { get; set; }

        void CustomizeAppearance(IEntity entity, bool isEntityFocused, AppearanceObject appearance, RelationshipGridColumn column);

        string GetToolTip(IEntity entity);

        bool IsCheckStateLocked(IEntity entity);

        bool GetInitialCheckState(IEntity entity);

        bool IsDesignVisualization(IEntity entity);

        string GetImageCode(IEntity entity);

        EViewOptions GetSupportedViewOptions();

        RelationshipFeatures GetSupportedRelationshipFeatures();
    }

    /// <summary>
    /// The plain customizer of a file relationship grid: entities restricted as cloaked are grayed,
    /// other restricted ones are red; both are locked and left unchecked, and their tooltip is the
    /// restriction's message.
    /// </summary>
    public class SimpleFileLookAndFeelCustomizer : IEntityLookAndFeelCustomizer
    {
        private readonly EntityRestrictionManager m_restrictionManager;

        public SimpleFileLookAndFeelCustomizer(EntityRestrictionManager restrictionManager)
        {
            m_restrictionManager = restrictionManager;
        }

        public bool IsThemed { get; set; }

        protected EntityRestrictionManager RestrictionManager
        {
            get { return m_restrictionManager; }
        }

        private EntityRestrictionManager.EntityRestriction GetRestriction(IEntity entity)
        {
            if (m_restrictionManager == null || entity == null)
                return null;
            // Matching is by reference, so another object for the same entity finds nothing. With
            // several matches, the first in the list wins. A null manager or entity makes every
            // entity read as unrestricted.
            return m_restrictionManager.Restrictions.FirstOrDefault(r => ReferenceEquals(r.Entity, entity) && !r.Suppressed);
        }

        public virtual void CustomizeAppearance(IEntity entity, bool isEntityFocused, AppearanceObject appearance, RelationshipGridColumn column)
        {
            // The focused row's appearance is left untouched, so restriction colors show only on
            // unfocused rows; the column is not consulted.
            if (isEntityFocused)
                return;
            EntityRestrictionManager.EntityRestriction restriction = GetRestriction(entity);
            if (restriction != null)
                appearance.ForeColor = restriction.Type == RestrictionType.Cloaked ? Color.Gray : Color.Red;
        }

        public virtual string GetToolTip(IEntity entity)
        {
            EntityRestrictionManager.EntityRestriction restriction = GetRestriction(entity);
            return restriction == null ? null : restriction.RestrictionMessage;
        }

        public virtual bool IsCheckStateLocked(IEntity entity)
        {
            return GetRestriction(entity) != null;
        }

        public virtual bool GetInitialCheckState(IEntity entity)
        {
            // This calls the virtual lock check, so overriding IsCheckStateLocked also changes the
            // starting state. Locked entities start unchecked and all others start checked.
            return !IsCheckStateLocked(entity);
        }

        public virtual bool IsDesignVisualization(IEntity entity)
        {
            return false;
        }

        /// <summary>Null keeps the entity's own icon.</summary>
        public virtual string GetImageCode(IEntity entity)
        {
            return null;
        }

        public virtual EViewOptions GetSupportedViewOptions()
        {
            // Only the Relationships option is returned, in line with IsDesignVisualization
            // answering false for every entity.
            return EViewOptions.Relationships;
        }

        public virtual RelationshipFeatures GetSupportedRelationshipFeatures()
        {
            return RelationshipFeatures.FILESALL;
        }
    }
}
