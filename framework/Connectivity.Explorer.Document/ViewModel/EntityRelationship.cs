using System.Runtime.CompilerServices;
using System.Threading;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary>
    /// A parent-child relationship between two gathered entities. A gatherer keeps one
    /// <see cref="EntityInstance"/> per entity, so relationships between the same two instances
    /// share one key.
    /// </summary>
    public class EntityRelationship
    {
        private static readonly ConditionalWeakTable<EntityInstance, object> s_instanceIds = new ConditionalWeakTable<EntityInstance, object>();
        private static long s_lastInstanceId;

        public EntityRelationship(EntityInstance parent, EntityInstance child)
        {
            Parent = parent;
            Child = child;
        }

        public EntityInstance Parent { get; private set; }
        public EntityInstance Child { get; private set; }

        public string Key
        {
            get { return InstanceId(Parent) + "/" + InstanceId(Child); }
        }

        private static object InstanceId(EntityInstance instance)
        {
            return s_instanceIds.GetValue(instance, i => Interlocked.Increment(ref s_lastInstanceId));
        }
    }
}
