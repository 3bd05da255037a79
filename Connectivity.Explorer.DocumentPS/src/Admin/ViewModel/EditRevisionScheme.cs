using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.DocumentPS.Objects;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.DocumentPS.Admin.ViewModel
{
    public class EditRevisionScheme
    {
        private readonly RevisionRepository m_repository;
        private List<EntityCategory> m_preAssignedCategories;
        private RevisionScheme m_revisionScheme;
        private List<EntityCategory> m_assignedAsDefaultCategories;


        //In order to use the WPF framework, we need to keep an empty constructor. Don't remove that. 
        public EditRevisionScheme()
        {
        }

        public EditRevisionScheme(RevisionScheme revisionScheme,
            List<EntityCategory> assignedCategories,
            List<EntityCategory> assignedAsDefaultCategories,
            RevisionRepository repository)
        {
            //copy the latest list from repository.
            m_repository = repository;
            //Set the default value for the Revision Scheme and the Schema Format. the vault object's value could be null. But in WPF peoperies must have a value. DocumentPSModel also has this initializater, any changes should be consistant with this code. Or In WPF, we could use a simple initializer to set this default value. But would like to add more restriction here (i.e. to ensure it can't be null), so just leave it alone.
            CurrentRevisionScheme = revisionScheme ?? new RevisionScheme();


            PreAssignedCategories = assignedCategories ?? new List<EntityCategory>();


            AssignedAsDefaultCategories = assignedAsDefaultCategories ?? new List<EntityCategory>();
        }


        public IEnumerable<IGrouping<EntityClass, EntityCategory>> GetAllCategoriesSupportingRevisionsGroupedByEntityClass()
        {
            // Categories are grouped by their entity class object, so grouping depends on how
            // EntityClass compares for equality.
            return GetAllCategoriesSupportingRevisions().GroupBy(c => c.AssociatedEntityClass);
        }

        public IEnumerable<EntityCategory> GetAllCategoriesSupportingRevisions()
        {
            //Get all categories
            var allCategories = FoundationRequestWrapper.GetAvailableCategories(null, true);

            // A null result from the request wrapper is read as no categories, so callers can
            // enumerate without a null check.
            if (allCategories == null)
            {
                return Enumerable.Empty<EntityCategory>();
            }

            //filter out all categories that don't support revisions
            return allCategories.Where(c => c.AssociatedEntityClass.SupportsRevisions);
        }


        public List<EntityCategory> PreAssignedCategories
        {
            get { return m_preAssignedCategories; }
            private set
            {
                // A null value is ignored and keeps the previous list; the constructor always
                // passes a non-null list.
                if (value != null)
                {
                    // GetRange(0, Count) takes a shallow copy, so later changes to the caller's
                    // list do not alter the pre-assigned set, though the category objects are
                    // shared.
                    m_preAssignedCategories = value.GetRange(0, value.Count);
                }
            }
        }

        public List<EntityCategory> AssignedAsDefaultCategories
        {
            get { return m_assignedAsDefaultCategories; }
            private set
            {
                if (value != null)
                {
                    m_assignedAsDefaultCategories = value.GetRange(0, value.Count);
                }
            }
        }

        public RevisionScheme CurrentRevisionScheme
        {
            get { return m_revisionScheme; }
            set { m_revisionScheme = value; }
        }

        public void AddRevisionScheme()
        {
            CurrentRevisionScheme = m_repository.AddRevisionScheme(CurrentRevisionScheme);
        }

        public void UpdateRevisionScheme()
        {
            CurrentRevisionScheme = m_repository.UpdateRevisionScheme(CurrentRevisionScheme);
        }

        public void DeleteSchemeFormat(SchemeFormat schemeFormat)
        {
            m_repository.DeleteSchemeFormats(new List<SchemeFormat> { schemeFormat });
        }

        public void AssignRevisionToCategories(List<EntityCategory> currentAssignedCategories)
        {
            // The old assignment is passed along with the new one so the wrapper can tell which
            // categories were added and which removed.
            FoundationRequestWrapper.AssignRevisionSchemeToCategories(CurrentRevisionScheme,
                PreAssignedCategories, currentAssignedCategories);
        }



        public bool IsDuplicatedName(string schmName, DialogUsageOption usage)
        {
            //If uses edit mode and the name is the same as the current, no duplicated name issue.
            if (usage == DialogUsageOption.Edit && schmName == CurrentRevisionScheme.Name)
            {
                return false;
            }

            // The comparison ignores case, so "Scheme" and "scheme" are treated as the same name.
            return m_repository.AllRevisionNames.Exists(name => string.Compare(schmName, name, true) == 0);
        }

        public string GenerateNewRevisionSchemeName()
        {
            return GenerateRevisionSchemeName(Resource.NewRevisionDefinitionName);
        }

        public string GenerateCopyRevisionSchemeName()
        {
            return GenerateRevisionSchemeName(string.Format(Resource.DefinitionCopyFormat,
                CurrentRevisionScheme.Name));
        }


        /// <summary>
        /// Each of the three format lookups must find a match in AllSchemeFormats; if an ID has no
        /// match the format stays null and its SequenceValues access throws.
        /// </summary>
        public bool ValidateSequenceValues()
        {
            SchemeFormat primSchmFormat = null;
            SchemeFormat secSchmFormat = null;
            SchemeFormat teriSchmFormat = null;
            //Get the corresponding SchemeFormat for primary, secondary and tertiary from the repository.
            foreach (SchemeFormat schemeFormat in m_repository.AllSchemeFormats)
            {
                // The checks are not exclusive, so one format may serve as primary, secondary and
                // tertiary at once.
                if (schemeFormat.ID == CurrentRevisionScheme.PrimarySchmFormatID)
                {
                    primSchmFormat = schemeFormat;
                }

                if (schemeFormat.ID == CurrentRevisionScheme.SecondarySchmFormatID)
                {
                    secSchmFormat = schemeFormat;
                }

                if (schemeFormat.ID == CurrentRevisionScheme.TertiarySchmFormatID)
                {
                    teriSchmFormat = schemeFormat;
                }
            }

            string strDelimiter = CurrentRevisionScheme.Delimiter;
            //2^: the sequence values collection can NOT contain the delimiter string.
            //2^: the sequence values collection could NOT be broken by the delimiter string.
            if (primSchmFormat.SequenceValues.Contains(strDelimiter) ||
                !SchemeFormat.IsValidSequence(primSchmFormat.SequenceValues, strDelimiter))
            {
                return false;
            }

            if (secSchmFormat.SequenceValues.Contains(strDelimiter) ||
                !SchemeFormat.IsValidSequence(secSchmFormat.SequenceValues, strDelimiter))
            {
                return false;
            }

            if (teriSchmFormat.SequenceValues.Contains(strDelimiter) ||
                !SchemeFormat.IsValidSequence(teriSchmFormat.SequenceValues, strDelimiter))
            {
                return false;
            }

            return true;
        }

        private string GenerateRevisionSchemeName(string name)
        {
            string baseName = name.Trim();
            int suffix = 2;

            List<string> revisionSchemeNames = m_repository.AllRevisionNames;
            // Unlike IsDuplicatedName, Contains is case-sensitive here, so a name differing only
            // in case can be produced. With "New" taken, this tries the format with 2, then 3,
            // until a free name is found.
            while (revisionSchemeNames.Contains(baseName))
            {
                // The suffix is always applied to the trimmed base, not to the previous candidate,
                // so suffixes never pile up.
                baseName = string.Format(Resource.DefinitionNameFormat, name.Trim(), suffix);
                suffix++;
            }
            return baseName;
        }
    }
}
