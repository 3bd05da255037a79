using WebServicesClass = Autodesk.Connectivity.WebServices.FileClassification;
using ProxyClass = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;

namespace Connectivity.Request.ExtensionHandler.Dwg.Internal
{
    /// <summary>
    /// The two kinds of .dwg the dispatchers tell apart, as the classification a file gets when it
    /// is added: a drawing made by Inventor, which the Inventor handlers' classifier marks
    /// DesignRepresentation, and any other (AutoCAD) drawing, which it leaves None. Compares with
    /// the classification both as the server hands it and as a file version holds it.
    /// </summary>
    internal sealed class DwgFileClass
    {
        public static readonly DwgFileClass Inventor = new DwgFileClass(WebServicesClass.DesignRepresentation);
        public static readonly DwgFileClass AutoCAD = new DwgFileClass(WebServicesClass.None);

        private readonly string m_name;

        private DwgFileClass(WebServicesClass fileClass)
        {
            m_name = fileClass.ToString();
        }

        public static bool operator ==(DwgFileClass a, WebServicesClass b) { return a.m_name == b.ToString(); }
        public static bool operator !=(DwgFileClass a, WebServicesClass b) { return !(a == b); }
        public static bool operator ==(WebServicesClass b, DwgFileClass a) { return a == b; }
        public static bool operator !=(WebServicesClass b, DwgFileClass a) { return !(a == b); }
        public static bool operator ==(DwgFileClass a, ProxyClass b) { return a.m_name == b.ToString(); }
        public static bool operator !=(DwgFileClass a, ProxyClass b) { return !(a == b); }
        public static bool operator ==(ProxyClass b, DwgFileClass a) { return a == b; }
        public static bool operator !=(ProxyClass b, DwgFileClass a) { return !(a == b); }

        public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
        public override int GetHashCode() { return m_name.GetHashCode(); }
    }
}
