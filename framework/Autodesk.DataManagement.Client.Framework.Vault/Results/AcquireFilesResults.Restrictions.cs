/*
 * Adds restrictions to FileAcquisitionResult and a cancelled flag to AcquireFilesResults. Each new
 * constructor chains to an existing one and then sets only the member it adds.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Restrictions;

namespace Autodesk.DataManagement.Client.Framework.Vault.Results
{
    public partial class FileAcquisitionResult
    {
        /// <summary>
        /// The initializer keeps Restrictions empty instead of null when another constructor is
        /// used.
        /// </summary>
        private IList<FileAcquisitionRestriction> m_restrictions = new List<FileAcquisitionRestriction>();

        public FileAcquisitionResult(FileIteration file, AcquisitionStatus status, IEnumerable<FileAcquisitionRestriction> restrictions)
            : this(file, status)
        {
            // Copies the sequence, so later changes to the caller's collection do not show; a null
            // sequence makes the List constructor throw.
            m_restrictions = new List<FileAcquisitionRestriction>(restrictions);
        }

        /// <summary> Why the file was refused (status Restricted); empty otherwise. </summary>
        public IEnumerable<FileAcquisitionRestriction> Restrictions
        {
            get { return m_restrictions; }
        }
    }

    public partial class AcquireFilesResults
    {
        public AcquireFilesResults(IEnumerable<FileAcquisitionResult> fileResults, bool isCancelled)
            : this(fileResults)
        {
            // IsCancelled stays false for results built with any other constructor.
            IsCancelled = isCancelled;
        }

        /// <summary> Whether a PreFileAcquire handler cancelled the acquisition. </summary>
        public bool IsCancelled { get; private set; }
    }
}
