using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Gives the docked properties grid what it shows for one kind of explorer object: the bound
    /// object of a selected object, its property values in bulk, and whether and how the selected
    /// objects' properties may be edited. Plug-ins register one per object type as a service.
    /// </summary>
    public interface IVerticalGridProvider
    {
        VerticalGridBoundObject GetBoundObject(object explorerObject);

        IList<WildcardListItem> GetWildcards(IList<VerticalGridBoundObject> typeConverters);

        bool CanEditProperties(IList<VerticalGridBoundObject> boundObjects);

        bool SupportsSelectedPropertyEditing { get; }

        bool SupportsHeterogeneousEdits { get; }

        void EditProperties(IList<VerticalGridBoundObject> boundObjects, List<PropertyDefinition> specificProperties);

        void BulkLoadPropertyValues(IList<VerticalGridBoundObject> boundObjects, List<string> propertiesToIgnore, int maxObjectsPerRequest);
    }

    /// <summary> A row object of the docked properties grid: the explorer object it shows. </summary>
    public class VerticalGridBoundObject
    {
        public VerticalGridBoundObject(object boundObject)
        {
            BoundObject = boundObject;
        }

        public object BoundObject { get; private set; }
    }

    /// <summary> A wildcard entry the properties grid offers for editing several objects' values at once. </summary>
    public class WildcardListItem
    {
    }
}
