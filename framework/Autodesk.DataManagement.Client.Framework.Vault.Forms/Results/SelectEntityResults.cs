using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Results
{
    /// <summary>What the vault entity picker hands back (and to its validate handler): the entities chosen.</summary>
    public class SelectEntityResults
    {
        public SelectEntityResults(IEnumerable<IEntity> selectedEntities)
        {
            SelectedEntities = selectedEntities ?? new List<IEntity>();
        }

        public IEnumerable<IEntity> SelectedEntities { get; private set; }

        /// <summary> The entity whose children were listed when the user chose. </summary>
        public IEntity ParentEntity { get; set; }

        /// <summary> The filter shown when the user chose (null for none). </summary>
        public Settings.SelectEntitySettings.EntityFilter CurrentFilter { get; set; }

        /// <summary> Whether the user chose the released versions of references (the release-biased option). </summary>
        public bool ReleaseBiased { get; set; }

        /// <summary> The option whose button made the choice (null for the action button). </summary>
        public Settings.SelectEntitySettings.ActionButtonOption SelectedButton { get; set; }

        /// <summary> Whether the chosen file is at its latest version (not a historical one). </summary>
        public bool IsLatest { get; set; }
    }
}
