// Stand-in detail of the interop assembly (SolidWorks.Interop.swdocumentmgr). The types 008 carried
// embedded are marked [TypeIdentifier], which makes a compiler treat them as local (no-PIA) copies
// and hide them from referencing assemblies. Built here as the interop assembly's own types, that
// mark binds to this plain attribute (a namespace member wins over the file's using directive).
namespace SolidWorks.Interop.swdocumentmgr
{
    [System.AttributeUsage(System.AttributeTargets.Interface | System.AttributeTargets.Enum)]
    internal sealed class TypeIdentifierAttribute : System.Attribute
    {
        public TypeIdentifierAttribute()
        {
        }

        public TypeIdentifierAttribute(string scope, string identifier)
        {
        }
    }
}
