/*
 * Holds a revision scheme and a scheme format to import and sends both to the repository in one
 * call. It also lists the categories whose entity class supports revisions, for the assignment
 * step. After a successful import, the held scheme and format are replaced by the first ones the
 * repository returns, so later reads of these properties see the stored versions.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.DocumentPS.Objects;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Currency;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.DocumentPS.Admin.ViewModel
{
    public class ImportRevisionScheme
    {
        private readonly RevisionRepository m_repository;
        private List<EntityCategory> m_assignedCategories;


        /// <summary>
        /// Leaves the repository and both imported objects null.
        /// </summary>
        public ImportRevisionScheme()
        {
        }

        public ImportRevisionScheme(RevisionRepository repository, List<EntityCategory> assignedCategories)
        {
            m_repository = repository;
            // The list is stored as given, not copied, and AssignedCategories returns this same
            // list.
            m_assignedCategories = assignedCategories;
            // Empty objects give the properties non-null values before the import data is filled
            // in.
            m_importedRevisionScheme = new RevisionScheme();
            m_importedSchemeFormat = new SchemeFormat();
        }

        public List<EntityCategory> AssignedCategories
        {
            get
            {
                return m_assignedCategories;
            }
        }

        private RevisionScheme m_importedRevisionScheme;
        public RevisionScheme ImportedRevisionScheme
        {
            get { return m_importedRevisionScheme; }
            set { m_importedRevisionScheme = value; }
        }

        private SchemeFormat m_importedSchemeFormat;
        public SchemeFormat ImportedSchemeFormat
        {
            get { return m_importedSchemeFormat; }
            set { m_importedSchemeFormat = value; }
        }


        /// <summary>
        /// Each group's key is an AssociatedEntityClass, with its categories in the order they came
        /// from GetAvailableCategories.
        /// </summary>
        public IEnumerable<IGrouping<EntityClass, EntityCategory>> GetAllCategoriesSupportingRevisionsGroupedByEntityClass()
        {
            return GetAllCategoriesSupportingRevisions().GroupBy(c => c.AssociatedEntityClass);
        }

        public IEnumerable<EntityCategory> GetAllCategoriesSupportingRevisions()
        {
            //Get all categories
            var allCategories = FoundationRequestWrapper.GetAvailableCategories(null, true);

            // An empty sequence instead of null lets the grouping method run without a null check.
            if (allCategories == null)
            {
                return Enumerable.Empty<EntityCategory>();
            }

            //filter out all categories that don't support revisions
            return allCategories.Where(c => c.AssociatedEntityClass.SupportsRevisions);
        }

        public void AssignRevisionToCategories(RevisionScheme revisionScheme, IEnumerable<EntityCategory> currentAssignedCategories)
        {
            //Making a new copy of the List and declare the code not undoable to call the API
            List<EntityCategory> totalNewAssignCategory = new List<EntityCategory>(currentAssignedCategories);
            // Null is passed for the previously assigned categories, so the call gets only the new
            // assignments.
            FoundationRequestWrapper.AssignRevisionSchemeToCategories(revisionScheme, null, totalNewAssignCategory);
        }
        
        public void Import()
        {
            RevisionInfo imported = m_repository.ImportRevisionDefinition(ImportedRevisionScheme, ImportedSchemeFormat);
            if (imported != null)
            {
                // Only the first scheme and first format of the result are kept. A null result
                // leaves the values that were sent.
                ImportedRevisionScheme = imported.RevisionSchemes[0];
                ImportedSchemeFormat = imported.SchemeFormats[0];
            }
        }
    }
}
