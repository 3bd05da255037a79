using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Document.Request.Acls;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary> The security of one entity as the properties dialog shows and edits it. </summary>
    public interface IEntitySecurityProperties
    {
        string EntityTypeName { get; }
        bool SupportsCopy { get; }
        bool SupportsOverride { get; }
        bool SupportsSecurityMode { get; }
        bool SupportsSecurityStatus { get; }
        bool GetCanEditAcl(bool bIsOverride);

        /// <summary> Whether the override (system) list is the one in force. </summary>
        bool OverrideMode { get; set; }

        /// <summary> The entity's own list. </summary>
        List<Ace> EntityACL { get; }

        /// <summary> The override list. </summary>
        List<Ace> OverrideACL { get; }

        /// <summary> The list in force: the override list in override mode, else the entity's own. </summary>
        List<Ace> EffectiveACL { get; }

        bool HasBeenUpdated { get; }

        void CommitChanges();
    }

    /// <summary>
    /// The security of one entity read from its access control lists: the entity's own list and
    /// the override (system) list, whether the override is in force, and the edits not yet saved.
    /// </summary>
    public abstract class EntitySecurityProperties : IEntitySecurityProperties
    {
        protected List<Ace> m_entityACL = new List<Ace>();
        protected List<Ace> m_overrideACL = new List<Ace>();
        protected bool m_bHasBeenUpdated;
        private List<Ace> m_cachedOverrideACL;

        public abstract bool SupportsCopy { get; }
        public abstract bool SupportsOverride { get; }
        public abstract bool SupportsSecurityMode { get; }
        public abstract bool SupportsSecurityStatus { get; }
        public abstract string EntityTypeName { get; }
        public abstract bool GetCanEditAcl(bool bIsOverride);
        public abstract void CommitChanges();

        /// <summary> The entity's access control lists as the server holds them. </summary>
        protected abstract EntAclSets EntityAclSets { get; }

        /// <summary> Loads the list the entity takes from its parent, where it has one. </summary>
        protected abstract void InitParentACL();

        public bool OverrideMode { get; set; }

        /// <summary> Whether the server has the override list in force for the entity. </summary>
        public bool SysOverrideBeh { get; private set; }

        /// <summary> Whether the override list was changed since it was read. </summary>
        public bool OverrideAclModified { get; private set; }

        /// <summary> An override list edited but not yet made the override list. </summary>
        public List<Ace> CachedOverrideACL
        {
            get { return m_cachedOverrideACL; }
        }

        public List<Ace> EntityACL
        {
            get { return m_entityACL; }
        }

        public List<Ace> OverrideACL
        {
            get { return m_overrideACL; }
        }

        /// <summary> The entity's own list, as edited. </summary>
        public List<Ace> ACL
        {
            get { return m_entityACL; }
        }

        public List<Ace> EffectiveACL
        {
            get { return OverrideMode ? (m_cachedOverrideACL ?? m_overrideACL) : m_entityACL; }
        }

        public bool HasBeenUpdated
        {
            get { return m_bHasBeenUpdated; }
        }

        /// <summary> Makes a copy of the list the entity's own list. </summary>
        protected void SetACL(List<Ace> acl)
        {
            m_entityACL = acl.DeepCopy();
        }

        public void SetOverrideACL(List<Ace> acl)
        {
            m_overrideACL = acl.DeepCopy();
            OverrideAclModified = true;
        }

        public void SetCachedOverrideACL(List<Ace> acl)
        {
            m_cachedOverrideACL = acl;
        }

        /// <summary> Reads the entity's lists and whether the override is in force. </summary>
        protected void InitACLs()
        {
            EntAclSets sets = EntityAclSets;
            EntAclSet set = sets == null ? null : sets.EntAcls.FirstOrDefault();
            if (set != null)
            {
                Acl own = sets.Acls.FirstOrDefault(a => a.Id == set.AclId);
                Acl system = sets.Acls.FirstOrDefault(a => a.Id == set.SystemAclId);
                m_entityACL = own == null ? new List<Ace>() : own.Aces.DeepCopy();
                m_overrideACL = system == null ? new List<Ace>() : system.Aces.DeepCopy();
                SysOverrideBeh = set.SysOverrideBeh;
            }
            OverrideMode = SysOverrideBeh;
            OverrideAclModified = false;
            InitParentACL();
        }
    }
}
