using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document.ViewModel.Attachments
{
    /// <summary> A file version that may not be attached, with the reason, as the restrictions dialog lists it. </summary>
    public class DependencyRestrictionGroup : RestrictionsDialog.IRestrictionReasonPair
    {
        private readonly FileVersion m_restrictedVersion;

        public DependencyRestrictionGroup(FileVersion restrictedVersion, string reason)
        {
            m_restrictedVersion = restrictedVersion;
            Reason = reason;
        }

        public string Name { get { return m_restrictedVersion.Name; } }

        public string Restriction { get { return m_restrictedVersion.Name; } }

        public string Reason { get; private set; }

        public FileVersion GetRestrictedVersion()
        {
            return m_restrictedVersion;
        }
    }
}
