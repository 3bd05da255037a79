// Stand-in for the document server's item tables: the item part of the serialized store.
using System.Collections.Generic;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<Item> Items = new List<Item>();
        public List<ItemAssoc> ItemAssocs = new List<ItemAssoc>();
        public List<ItemFileAssoc> ItemFileAssocs = new List<ItemFileAssoc>();
        public List<UnitOfMeasure> Units = new List<UnitOfMeasure>();
        public long NextItemNumber = 100000;
    }
}
