/*
 * Holds one scheme format for a dialog and passes add and update requests to a shared
 * RevisionRepository, keeping the repository's returned format as the current one. It also builds
 * unused copy names and checks new names against the repository's scheme format names. The
 * parameterless constructor leaves the repository unset, so the repository-backed methods need an
 * instance built with the two-argument constructor.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.DocumentPS.Objects;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS.Admin.ViewModel
{
    /// <summary>
    /// Scheme Format Editor view model. The view model is build for both "New",
    /// "Edit" and "Save As" usage. 
    /// </summary>
    public class EditSchemeFormat
    {
        private readonly RevisionRepository m_repository;
        /// <summary>
        /// Starts as an empty format so SchemeFormat is not null even after the parameterless
        /// constructor.
        /// </summary>
        private SchemeFormat m_schemeFormat = new SchemeFormat();


        //In order to use the WPF framework, we need to keep an empty constructor. Don't remove that. 
        public EditSchemeFormat()
        {
        }

        /// <summary>
        /// Edit and save as use this one, pass in the scheme format as the dialog's initial value.
        /// </summary>       
        public EditSchemeFormat(RevisionRepository repository, SchemeFormat schemeFormat)
        {
            if (schemeFormat == null)
            {
                throw new ArgumentNullException();
            }
            m_repository = repository;
            m_schemeFormat = schemeFormat;
        }
        

        public SchemeFormat SchemeFormat
        {
            get { return m_schemeFormat; }
            set { m_schemeFormat = value; }
        }

        /// <summary>
        /// startValueIndex is passed to the new format as given and is not range-checked here.
        /// </summary>
        public void AddSchemeFormat(string name, List<string> sequenceValues, int startValueIndex)
        {
            if (sequenceValues == null)
            {
                throw new ArgumentNullException();
            }
            var newSchemeFormat = new SchemeFormat(name, sequenceValues, startValueIndex);
            SchemeFormat result = m_repository.AddSchemeFormat(newSchemeFormat);
            // A null result from the repository leaves SchemeFormat holding the format it held
            // before.
            if (result == null)
            {
                return;
            }
            SchemeFormat = result;
        }

        public void UpdateSchemeFormat(SchemeFormat schemeFormat)
        {
            if (schemeFormat == null)
            {
                throw new ArgumentNullException();
            }
            SchemeFormat result = m_repository.UpdateSchemeFormat(schemeFormat);
            if (result != null)
            {
                SchemeFormat = result;
            }
        }

        /// <summary>
        /// Example: if the copy format gives "X copy" and that name exists, it tries
        /// DefinitionNameFormat with suffix 2, then 3, and so on, until the name is unused. The
        /// match uses List.Contains, which is exact and case-sensitive.
        /// </summary>
        public string CreateSchemeFormatCopyName()
        {
            string name = string.Format(Resource.DefinitionCopyFormat, SchemeFormat.Name);
            string candidateName = name;
            int suffix = 2;
            List<string> allSchemeFormatNames = m_repository.AllSchemeFormatNames;
            while (allSchemeFormatNames.Contains(candidateName))
            {
                candidateName = string.Format(Resource.DefinitionNameFormat, name, suffix);
                suffix++;
            }
            return candidateName;
        }

        /// <summary>
        /// In Edit mode, keeping the current name exactly is not a clash. Otherwise any existing
        /// name that equals schemeName, ignoring case, counts as a duplicate.
        /// </summary>
        public bool IsDuplicateName(string schemeName, DialogUsageOption dialogUsageOption)
        {
            if (dialogUsageOption == DialogUsageOption.Edit && schemeName == SchemeFormat.Name)
            {
                return false;
            }
            return m_repository.AllSchemeFormatNames.Exists(name => string.Compare(schemeName, name, true) == 0);
        }
    }
}
