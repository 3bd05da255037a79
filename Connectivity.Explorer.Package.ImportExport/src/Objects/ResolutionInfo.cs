/*
 * Wraps a web-service Resolution and converts its resolution method and restriction between server
 * and client enums by integer cast, so each enum pair must keep matching underlying values. The
 * two change flags live only on this wrapper and are never written into the server object.
 */
namespace Connectivity.Explorer.Package.ImportExport.Objects
{
    public class ResolutionInfo
    {
        private Autodesk.Connectivity.WebServices.Resolution m_resolutionServerState;

        public ResolutionInfo()
        {
            m_resolutionServerState = new Autodesk.Connectivity.WebServices.Resolution();
        }

        public ResolutionInfo(Autodesk.Connectivity.WebServices.Resolution  serverState)
        {
            m_resolutionServerState = serverState;
        }

        public ResolutionMethod ResolutionMethod
        {
            get { return (ResolutionMethod)m_resolutionServerState.ResolutionMethod; }
            set { m_resolutionServerState.ResolutionMethod = (Autodesk.Connectivity.WebServices.PkgResolutionMethod)value; }
        }

        public RestrictionStatus Restriction
        {
            get { return (RestrictionStatus)m_resolutionServerState.Restric; }
            set { m_resolutionServerState.Restric = (Autodesk.Connectivity.WebServices.PkgRestrictionStatus)value; }
        }

        public bool IsUoMChanged { get; set; }

        public bool IsItemTypeChanged { get; set; }

        public Autodesk.Connectivity.WebServices.Resolution GetServerState()
        {
            return m_resolutionServerState;
        }

        /// <summary>
        /// Builds a new server Resolution from the argument rather than from this instance. It
        /// copies only the method and restriction, leaves out both change flags, and returns null
        /// when the argument is null.
        /// </summary>
        public Autodesk.Connectivity.WebServices.Resolution ToProxy(ResolutionInfo ri)
        {
            if (ri != null)
            {
                Autodesk.Connectivity.WebServices.Resolution proxyRes = new Autodesk.Connectivity.WebServices.Resolution();
                proxyRes.ResolutionMethod = (Autodesk.Connectivity.WebServices.PkgResolutionMethod)ri.ResolutionMethod;
                proxyRes.Restric = (Autodesk.Connectivity.WebServices.PkgRestrictionStatus)ri.Restriction;
                return proxyRes;
            }

            return null;
        }
    }

}
