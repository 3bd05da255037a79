/*
 * Holds one PkgProp and exposes its Name and Val as the Name and Value properties; reads and
 * writes both go to that stored PkgProp, which GetServerState returns with any edits applied.
 */
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.Package.ImportExport.Objects
{
    public class UDP
    {
        private PkgProp m_propServerState;

        public UDP(PkgProp serverState)
        {
            this.m_propServerState = serverState;
        }

        public string Name
        {
            get { return this.m_propServerState.Name; }
            set { this.m_propServerState.Name = value; }
        }

        public string Value
        {
            get { return this.m_propServerState.Val; }
            set { this.m_propServerState.Val = value; }
        }

        public PkgProp GetServerState()
        {
            return this.m_propServerState;
        }
    }
}
