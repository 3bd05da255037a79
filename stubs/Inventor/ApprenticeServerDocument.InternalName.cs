// Stand-in for the host's COM API interop: a document's internal name (its identity across saves).
// The stand-in's documents carry one id, their database revision id, which serves as internal name.
namespace Inventor
{
    public partial interface ApprenticeServerDocument
    {
        string InternalName { get; }
    }

    public partial class HostDocument
    {
        public string InternalName
        {
            get { return m_file.DatabaseRevisionId; }
        }
    }
}
