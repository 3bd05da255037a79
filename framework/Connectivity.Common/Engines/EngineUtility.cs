using System.Configuration;

namespace Connectivity.Common.Engines
{
    /// <summary> The CAD engines whose install folder the program looks up. </summary>
    public enum EngineType
    {
        Revit
    }

    /// <summary> Where an engine is installed, by the app setting "EngineLocation.&lt;type&gt;"; null when none is set. </summary>
    public static class EngineUtility
    {
        public static string RetrieveEngineLocation(EngineType type)
        {
            string location = ConfigurationManager.AppSettings["EngineLocation." + type];
            return string.IsNullOrEmpty(location) ? null : location;
        }
    }
}
