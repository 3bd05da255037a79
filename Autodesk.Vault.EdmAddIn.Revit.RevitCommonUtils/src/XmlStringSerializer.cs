/*
 * Declares XML string serialization as plain and complex pairs, next to a progress callback that
 * takes a percent and a message.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    public delegate void UpdateProcessHandler(int percent, string message);

    public interface IXmlStringSerializer
    {
        string Serialize(object param);

        T Deserialize<T>(string xmlString);

        string SerializeComplex(object param);

        T DeserializeComplex<T>(string xmlString);
    }
}
