using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document
{
    /// <summary> Loads the values the docked properties grid shows for many bound objects at once. </summary>
    public static class VerticalGridLoadingUtilities
    {
        /// <summary>
        /// Reads the values of the objects' properties (of the entity class; those named in
        /// propertiesToIgnore left out) through the explorer's property provider of their type,
        /// at most maxObjectsPerRequest objects a read, so that the grid's later reads hit the
        /// provider's cache.
        /// </summary>
        public static void BulkLoadPropertyValues(string entityClassId, Func<VerticalGridBoundObject, IEntity> getEntity,
            IList<VerticalGridBoundObject> boundObjects, List<string> propertiesToIgnore, int maxObjectsPerRequest)
        {
            List<VerticalGridBoundObject> objects = boundObjects.Where(b => getEntity(b) != null && b.BoundObject is IExplorerObject).ToList();
            if (objects.Count == 0)
                return;
            PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(objects[0].BoundObject.GetType());
            if (provider == null)
                return;
            List<PropertyDefinition> definitions = provider.Definitions.Values
                .Where(d => propertiesToIgnore == null || !propertiesToIgnore.Contains(d.SystemName)).ToList();
            int size = Math.Max(1, maxObjectsPerRequest);
            for (int start = 0; start < objects.Count; start += size)
            {
                IEnumerable<IExplorerObject> batch = objects.Skip(start).Take(size).Select(b => (IExplorerObject)b.BoundObject);
                provider.GetPropertyValues(new PropertyProvider.PropertyRetrievalArguments(batch, definitions));
            }
        }
    }
}
