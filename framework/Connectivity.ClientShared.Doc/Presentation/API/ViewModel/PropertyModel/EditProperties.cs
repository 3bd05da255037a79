using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.ClientShared.Doc.Presentation.API.ViewModel.PropertyModel
{
    /// <summary> The entities whose properties an edit-properties run works on, and what it changed. </summary>
    public class EditProperties
    {
        public EditProperties(List<IEntity> entities)
        {
            Entities = entities;
            UpdatedEntities = new List<IEntity>();
        }

        public List<IEntity> Entities { get; private set; }

        /// <summary> The comment of the versions that the run checks in. </summary>
        public string CheckInComment { get; set; }

        /// <summary> Writes the vault's property values into the files, without editing them. </summary>
        public bool SyncOnly { get; set; }

        /// <summary> The new versions that the run checked in. </summary>
        public List<IEntity> UpdatedEntities { get; private set; }
    }
}
