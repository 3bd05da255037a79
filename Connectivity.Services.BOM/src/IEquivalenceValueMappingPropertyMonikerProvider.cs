/*
 * Supplies the property monikers that decide whether BOM creation processes every model state.
 */
namespace Connectivity.Services.BOM
{
    public interface IEquivalenceValueMappingPropertyMonikerProvider
    {
        string[] GetMonikers();
    }
}
