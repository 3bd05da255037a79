namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> An entity (a file version, folder, …) as a key: equal when the entities are equal. </summary>
    public class EntityInstance
    {
        public EntityInstance(object entity)
        {
            Entity = entity;
        }

        public object Entity { get; private set; }

        public override bool Equals(object obj)
        {
            EntityInstance other = obj as EntityInstance;
            return other != null && Equals(Entity, other.Entity);
        }

        public override int GetHashCode()
        {
            return Entity == null ? 0 : Entity.GetHashCode();
        }
    }
}
