using System.Collections;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The property set of files: the server's file property definitions (InitPropertyList, which
    /// a file grid's provider extends with columns of its own), values shown as they are.
    /// </summary>
    public class FileObjectTypePropertyProvider : EntityClassPropertyProvider
    {
        /// <summary> The definitions InitPropertyList made last. </summary>
        protected PropertyDefinitionDictionary m_propertyList;

        public FileObjectTypePropertyProvider(string name)
            : base(name, typeof(FileExplorerObject), "FILE")
        {
        }

        public override PropertyDefinitionDictionary LoadDefinitions()
        {
            return InitPropertyList();
        }

        /// <summary> Reads the file property definitions of the server into m_propertyList and returns it. </summary>
        public virtual PropertyDefinitionDictionary InitPropertyList()
        {
            m_propertyList = base.LoadDefinitions() ?? new PropertyDefinitionDictionary();
            return m_propertyList;
        }

        public override PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args)
        {
            Dictionary<FileVersion, IExplorerObject> fileVersions = new Dictionary<FileVersion, IExplorerObject>();
            foreach (IExplorerObject explorerObject in args.RetrievalObjects)
            {
                FileVersion fileVersion = explorerObject == null ? null : explorerObject.ContainedObject as FileVersion;
                if (fileVersion != null && !fileVersions.ContainsKey(fileVersion))
                    fileVersions.Add(fileVersion, explorerObject);
            }
            return GetPropertyValues(fileVersions, args);
        }

        /// <summary> The values of the objects (the file versions among them given by version); by default as the value provider reads them. </summary>
        public virtual PropertyRetrievalValues GetPropertyValues(Dictionary<FileVersion, IExplorerObject> fileVersionsToExplorerObjects, PropertyRetrievalArguments args)
        {
            return base.GetPropertyValues(args);
        }

        /// <summary> Puts the values of the objects into results: a table of values by system name for each object. </summary>
        public virtual void GetExplorerObjectProperties(Dictionary<FileVersion, IExplorerObject> fileVersionsToExplorerObjects, IEnumerable explorerObjects, IEnumerable properties, Hashtable results)
        {
            List<IExplorerObject> objects = new List<IExplorerObject>();
            foreach (object explorerObject in explorerObjects)
            {
                if (explorerObject is IExplorerObject)
                    objects.Add((IExplorerObject)explorerObject);
            }
            List<PropertyDefinition> definitions = new List<PropertyDefinition>();
            foreach (object definition in properties)
            {
                if (definition is PropertyDefinition)
                    definitions.Add((PropertyDefinition)definition);
            }
            PropertyRetrievalValues values = GetPropertyValues(fileVersionsToExplorerObjects, new PropertyRetrievalArguments(objects, definitions));
            if (values == null)
                return;
            foreach (IExplorerObject explorerObject in objects)
            {
                Hashtable table = results[explorerObject] as Hashtable;
                if (table == null)
                    results[explorerObject] = table = new Hashtable();
                foreach (string key in values.GetValueKeys(explorerObject))
                    table[key] = values.GetValue(explorerObject, key);
            }
        }
    }
}
