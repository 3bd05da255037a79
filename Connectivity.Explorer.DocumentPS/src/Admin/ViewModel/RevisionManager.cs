using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.DocumentPS.Objects;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.DocumentPS.Admin.ViewModel
{
    public class RevisionManager
    {
        #region Events

        public delegate void DeleteRestrictionEventHander(object sender, RestrictionEventArgs e);

        public event DeleteRestrictionEventHander RestrictionDeleted;

        #endregion


        //The object of Revision Repository, used to fetch the new revisions, shared among all the dialog which will shown after revision dialog.
        private readonly RevisionRepository m_repository;
        private List<EntityClass> m_entityClasses;


        private void  InitEntityClassesAndCategories()
        {
            //Get all the EntityClasses that support Categories.
            var entityClasses = FoundationRequestWrapper.GetEntityClassesThatSupportCategories();

            //get all the Entity Classes that support Revisions.
            m_entityClasses = entityClasses.FindAll(c => c.SupportsRevisions);

            //Get the associated categories for each Entity Class, and store both the relationship between them
            foreach (var entityClass in m_entityClasses)
            {
                //Just get all categories
                List<EntityCategory> categories = FoundationRequestWrapper.GetAvailableCategories(entityClass.Id);

                // Add throws if two entity classes share an Id.
                m_entityToCategoriesDict.Add(entityClass.Id, categories);
            }
        }


        public IEnumerable<EntityClass> GetEntityClassesSupportingRevisions()
        {
            return m_entityClasses;
        }



        public IEnumerable<EntityCategory> GetEntityClassCategories(EntityClass eclass)
        {
            // Only classes loaded at construction are keys; any other class throws
            // KeyNotFoundException.
            return m_entityToCategoriesDict[eclass.Id];
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so the dictionary exists when
        /// InitEntityClassesAndCategories fills it.
        /// </summary>
        private Dictionary<string, List<EntityCategory>> m_entityToCategoriesDict = new Dictionary<string, List<EntityCategory>>();


        #region Constructor

        public RevisionManager(RevisionRepository repository)
        {
            m_repository = repository;
            //initial the entity classes and the dictionary.
            InitEntityClassesAndCategories();
        }

        #endregion

        #region public methods

        public List<string> GetAllSchemeFormatNames()
        {
            return m_repository.AllSchemeFormatNames;
        }

        public SchemeFormat GetTheNumericSchemeFormat()
        {
            return m_repository.AllSchemeFormats.Find(
                sf => (sf.IsSystem && sf.SystemName == "Numeric"));
        }


        public void OnRestrictionDeleted(object sender, RestrictionEventArgs e)
        {
            if (RestrictionDeleted != null)
            {
                RestrictionDeleted(sender, e);
            }
        }


        public bool DeleteRevisionScheme(RevisionScheme revisionScheme)
        {
            List<BehaviorDeleteRestriction> list = FoundationRequestWrapper.GetRevisionSchemeDeleteRestrictions(
                revisionScheme);

            // Any restriction cancels the delete and raises RestrictionDeleted instead, so callers
            // must check the false result.
            if (list != null && list.Count > 0)
            {
                OnRestrictionDeleted(this, new RestrictionEventArgs(revisionScheme.Name, list));
                return false;
            }

            m_repository.DeleteRevisionScheme(revisionScheme);

            return true;
        }

        //Get all the different revisions corresponding to all the categories belonging this entity class
        public List<RevisionScheme> RevisionsForAllCategoriesInEntityClass(EntityClass entityClass)
        {
            //Distinct() method use default comparer to test whether two objects are equal or not. Here the vault object doesn't override Equals and GetHashCode method, so the default comparer will use the reference. As long as the two categories are from the same RevisionScheme, they are the same objects in memory in vault api, so the Distinct() API will return the difference.
            return GetEntityClassCategories(entityClass).SelectMany(c => RevisionsByCategory(c)).Distinct().ToList();
        }


        // Get the revision scheme assoicated to a particular category. 
        // If it is null, we will return all revision scheme.
        public List<RevisionScheme> RevisionsByCategory(EntityCategory category)
        {
            if (category == null)
            {
                // A null category means no filter, so every scheme in the repository is returned.
                return m_repository.AllRevisionSchemes;
            }

            return FoundationRequestWrapper.GetAssignedRevisionsOfCategory(category);
        }

        #endregion

        public class RestrictionEventArgs : System.EventArgs
        {
            private string m_objectName;
            private List<BehaviorDeleteRestriction> m_restrictions;

            public RestrictionEventArgs(string name, List<BehaviorDeleteRestriction> restrictions)
            {
                m_objectName = name;
                m_restrictions = restrictions;
            }

            public List<BehaviorDeleteRestriction> Restrictions
            {
                get { return m_restrictions; }
            }

            public string ObjectName
            {
                get
                {
                    return m_objectName;
                }
            }
        }
    }
}
