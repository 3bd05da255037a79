using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Request.Foundation.Requests.ResultData
{
    /// <summary> The categories a behavior (a lifecycle or a revision scheme) is assigned to, and those of them that have it as their default. </summary>
    public partial class CategoryAssociation
    {
        public CategoryAssociation()
        {
            AllAssociatedCategories = new List<EntityCategory>();
            DefaultAssociatedCategories = new List<EntityCategory>();
        }

        public List<EntityCategory> AllAssociatedCategories { get; private set; }

        public List<EntityCategory> DefaultAssociatedCategories { get; private set; }
    }
}
