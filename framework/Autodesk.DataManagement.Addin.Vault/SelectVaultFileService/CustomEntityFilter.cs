using System.Collections.Generic;
using System.Collections.ObjectModel;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using SearchCondition = Connectivity.Request.Foundation.Currency.SearchCondition;

namespace Autodesk.DataManagement.Addin.Vault.SelectVaultFileService
{
    /// <summary>
    /// A filter of the vault file picker that the add-in shapes itself: the entity types it lists,
    /// a visibility test per entity, the working folders to browse and the search conditions.
    /// </summary>
    public class CustomEntityFilter : SelectEntitySettings.EntityFilter
    {
        /// <summary>Asks whether an entity is shown; userParam is the caller's own value.</summary>
        public delegate bool DisplayEntityHandler(IEntity entity, int userParam);

        public CustomEntityFilter(string displayName, List<string> entityTypes)
            : base(displayName)
        {
            EntityTypes = entityTypes.AsReadOnly();
        }

        /// <summary>The entity class ids listed ("FILE", "FLDR").</summary>
        public ReadOnlyCollection<string> EntityTypes { get; private set; }

        public DisplayEntityHandler DisplayEntity { get; set; }

        /// <summary>The folders browsing is limited to; null browses the whole vault.</summary>
        public ReadOnlyCollection<Folder> CustomWorkingFolders { get; set; }

        public ReadOnlyCollection<SearchCondition> SearchConditions { get; set; }
    }
}
