// Stand-in for the document server's analytics service (Autodesk.Connectivity.WebServices.AnalyticsService):
// the duplicate-search data of file versions, kept as entity attributes in the store. A version gets
// its metadata and the hash of it (namespace Autodesk.DuplicateSearch.RawData), and its file master
// the same hash (namespace Autodesk.DuplicateSearch.Data), so equal parts share a hash.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<StoreEntityAttribute> EntityAttributes = new List<StoreEntityAttribute>();
    }

    public class StoreEntityAttribute
    {
        public long EntityId { get; set; }
        public string Namespace { get; set; }
        public string Attr { get; set; }
        public string Val { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices
{
    public class DupSearchMetaData
    {
        public DupSearchMetaDataItem[] MetaData { get; set; }
    }

    public class DupSearchMetaDataItem
    {
        public string Name { get; set; }
        public string Val { get; set; }
    }

    /// <summary> A named value attached to an entity under a namespace. </summary>
    public class EntAttr
    {
        public long EntityId { get; set; }
        public bool Cloaked { get; set; }
        public string Attr { get; set; }
        public string Val { get; set; }
    }

    public partial class AnalyticsService : WebServiceBase
    {
        private const string RawDataNamespace = "Autodesk.DuplicateSearch.RawData";
        private const string DataNamespace = "Autodesk.DuplicateSearch.Data";

        /// <summary> Sets the duplicate-search data of each file version (the data at the same index), in place of what it had. </summary>
        public void SetDuplicateSearchEntityData(long[] fileIds, DupSearchMetaData[] data)
        {
            Write((d, u) =>
            {
                for (int i = 0; i < fileIds.Length; i++)
                {
                    File file = DocumentService.FileOf(d, fileIds[i]);
                    string metadata = string.Join(";", (data[i].MetaData ?? new DupSearchMetaDataItem[0]).Select(m => m.Name + "=" + m.Val));
                    string hash;
                    using (SHA1 sha = SHA1.Create())
                        hash = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(metadata))).Replace("-", "");
                    Set(d, file.Id, RawDataNamespace, "EntityMetadata", metadata);
                    Set(d, file.Id, RawDataNamespace, "Hash", hash);
                    Set(d, file.MasterId, DataNamespace, "Hash", hash);
                }
            });
        }

        private static void Set(StoreData d, long entityId, string nameSpace, string attr, string val)
        {
            d.EntityAttributes.RemoveAll(a => a.EntityId == entityId && a.Namespace == nameSpace && a.Attr == attr);
            d.EntityAttributes.Add(new StoreEntityAttribute { EntityId = entityId, Namespace = nameSpace, Attr = attr, Val = val });
        }
    }

    public partial class PropertyService
    {
        /// <summary> The attributes of the entity under the namespace. </summary>
        public EntAttr[] GetEntityAttributes(long entityId, string nameSpace)
        {
            return Read((d, u) => d.EntityAttributes.Where(a => a.EntityId == entityId && a.Namespace == nameSpace)
                .Select(a => new EntAttr { Attr = a.Attr, Val = a.Val }).ToArray());
        }
    }
}
