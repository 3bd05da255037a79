// Stand-in for the document server's web-service type PropertyDefinition (the property
// definitions of the vault's entities); named by the menu extension (148), which uses none of its
// members.
namespace Autodesk.Connectivity.WebServices
{
    public partial class PropertyDefinition
    {
    }
}
