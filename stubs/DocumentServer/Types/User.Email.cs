// Stand-in for the document server's web-service type User: its e-mail address (the store keeps
// none, so it is empty).
namespace Autodesk.Connectivity.WebServices
{
    public partial class User
    {
        public string Email { get; set; }
    }
}
