// Stand-in for the host program itself (see HostApplication.cs): closing all its open documents.
using System.Linq;

namespace Inventor
{
    public partial class HostDocuments
    {
        /// <summary>Closes every open document without saving.</summary>
        public void CloseAll(bool UnreferencedOnly = false)
        {
            foreach (HostDocument doc in m_app.OpenDocuments.ToList())
                doc.Close(true);
        }
    }
}
