namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> An entity (a file version, folder, …) as a key: equal when the entities are equal. </summary>
    public class EntityInstance
    {
        private readonly object m_entity;

        public EntityInstance(object entity)
        {
            m_entity = entity;
        }

        /// <summary> The entity (null when what was given is no entity). </summary>
        public IEntity Entity
        {
            get { return m_entity as IEntity; }
        }

        public override bool Equals(object obj)
        {
            EntityInstance other = obj as EntityInstance;
            return other != null && Equals(m_entity, other.m_entity);
        }

        public override int GetHashCode()
        {
            return m_entity == null ? 0 : m_entity.GetHashCode();
        }
    }
}
