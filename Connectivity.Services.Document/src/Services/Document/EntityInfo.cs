using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Services.Document
{
    /// <summary> The category of a folder or custom object (id 0 and an empty name when it has none). </summary>
    public class EntityCategoryInfo : ICategoryInfo
    {
        public EntityCategoryInfo(long categoryId, string categoryName)
        {
            CategoryId = categoryId;
            CategoryName = categoryName ?? string.Empty;
        }

        public long CategoryId { get; private set; }

        public string CategoryName { get; private set; }
    }

    /// <summary> The lifecycle of a folder or custom object (ids 0 when it has none). </summary>
    public class EntityLifecycleInfo : ILifecycleInfo
    {
        public EntityLifecycleInfo(long definitionId, long stateId, string stateName, bool isConsumable)
        {
            DefinitionId = definitionId;
            StateId = stateId;
            StateName = stateName ?? string.Empty;
            IsConsumable = isConsumable;
        }

        public long DefinitionId { get; private set; }

        public long StateId { get; private set; }

        public string StateName { get; private set; }

        public bool IsConsumable { get; private set; }

        /// <summary> Folders and custom objects are given no obsolete flag with their state, so never. </summary>
        public bool IsObsolete { get { return false; } }
    }
}
