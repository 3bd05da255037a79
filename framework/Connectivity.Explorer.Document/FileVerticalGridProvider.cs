/*
 * Lets the docked vertical properties grid show and edit file versions. Register adds the provider
 * under the type FileVersionExplorerObject. GetBoundObject wraps such objects in a
 * FileVerticalGridBoundObject and returns null for anything else. Edits go to an
 * EditPropertiesCommand over the bound explorer objects. No wildcards are offered, and bulk
 * loading does nothing.
 */
using System;
using System.Collections.Generic;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document
{
    /// <summary> A row of the docked properties grid for a file version. </summary>
    public class FileVerticalGridBoundObject : VerticalGridBoundObject
    {
        public FileVerticalGridBoundObject(FileVersionExplorerObject fileVersionExplorerObject)
            : base(fileVersionExplorerObject)
        {
        }

        public FileVersionExplorerObject FileVersionExplorerObject
        {
            get { return BoundObject as FileVersionExplorerObject; }
        }

        public override string ToString()
        {
            // Relies on BoundObject being a FileVersionExplorerObject, which GetBoundObject
            // ensures; for other objects the property is null.
            return FileVersionExplorerObject.Name;
        }
    }

    /// <summary>
    /// Grid provider for file versions: the file property provider reads the values; the values
    /// are edited through the edit-properties command of the file entity class.
    /// </summary>
    public class FileVerticalGridProvider : IVerticalGridProvider
    {
        public static void Register()
        {
            CommonApp.Instance.Services.Add<IVerticalGridProvider, Type>(new FileVerticalGridProvider(), typeof(FileVersionExplorerObject));
        }

        public virtual VerticalGridBoundObject GetBoundObject(object explorerObject)
        {
            FileVersionExplorerObject fileVersion = explorerObject as FileVersionExplorerObject;
            return fileVersion == null ? null : new FileVerticalGridBoundObject(fileVersion);
        }

        public IList<WildcardListItem> GetWildcards(IList<VerticalGridBoundObject> typeConverters)
        {
            return new List<WildcardListItem>();
        }

        public bool CanEditProperties(IList<VerticalGridBoundObject> boundObjects)
        {
            // Only the first entry is checked, so a list led by a file row counts as editable
            // whatever follows. Null or empty lists do not.
            return boundObjects != null && boundObjects.Count > 0 && boundObjects[0] is FileVerticalGridBoundObject;
        }

        public bool SupportsSelectedPropertyEditing
        {
            get { return true; }
        }

        public bool SupportsHeterogeneousEdits
        {
            get { return false; }
        }

        public void EditProperties(IList<VerticalGridBoundObject> boundObjects, List<PropertyDefinition> specificProperties)
        {
            List<IExplorerObject> objects = new List<IExplorerObject>();
            foreach (VerticalGridBoundObject boundObject in boundObjects)
            {
                // Bound objects that are not explorer objects are left out, so the command can get
                // fewer objects than there are rows.
                if (boundObject.BoundObject is IExplorerObject)
                    objects.Add((IExplorerObject)boundObject.BoundObject);
            }
            new EditPropertiesCommand(objects, specificProperties).Execute();
        }

        /// <summary>
        /// Does nothing: values are not loaded ahead here, whatever the batch size.
        /// </summary>
        public void BulkLoadPropertyValues(IList<VerticalGridBoundObject> boundObjects, List<string> propertiesToIgnore, int maxObjectsPerRequest)
        {
        }
    }
}
