using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document.ViewModel
{
    public static class EntityRelationshipGathererUtil
    {
        private static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary> Copies of the entities without the link each was reached through (so a gatherer starts from the entities themselves). </summary>
        public static IEnumerable<T> CloneAndRemoveLinkInfoForEntities<T>(IEnumerable<T> entities) where T : class, IEntity
        {
            return entities.Where(e => e != null).Select(e =>
            {
                T copy = (T)s_memberwiseClone.Invoke(e, null);
                PropertyInfo linkInfo = copy.GetType().GetProperty("LinkInfo");
                if (linkInfo != null && linkInfo.CanWrite)
                    linkInfo.SetValue(copy, null, null);
                return copy;
            }).ToList();
        }
    }
}
