// Stand-in for the document server's web-service data types (Autodesk.Connectivity.WebServices):
// a workgroup (a site's database server) as the replication admin pages list it.
namespace Autodesk.Connectivity.WebServices
{
    public partial class Wkgrp
    {
        public long Id { get; set; }
        public string DbServer { get; set; }
        public string Descr { get; set; }
    }
}
