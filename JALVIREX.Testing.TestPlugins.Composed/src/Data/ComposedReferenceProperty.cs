/*
 * Holds one read-only name and value pair for a composed reference, tagged with the identifier
 * bytes of the provider that supplied it.
 */
namespace JALVIREX.Testing.TestPlugins.Composed.Data
{
  public class ComposedReferenceProperty
  {
    public ComposedReferenceProperty(string propName, object propValue, byte[] providerId)
    {
      PropName = propName;
      PropValue = propValue;
      ProviderId = providerId;
    }

    public string PropName { get; private set; }
    public object PropValue { get; private set; }
    public byte[] ProviderId { get; private set; }
  }
}
