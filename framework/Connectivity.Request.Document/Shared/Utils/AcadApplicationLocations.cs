namespace Connectivity.Request.Document.Shared.Utils
{
    /// <summary> An installed host application: where its program is. </summary>
    public class MachineApplicationInfo
    {
        public string ExePath { get; set; }
    }

    /// <summary> An installed .dwg host product: its program, product id and display name. </summary>
    public class InstallInfo : MachineApplicationInfo
    {
        public string ProductId { get; set; }

        public string ProductNameGlob { get; set; }
    }

    /// <summary>
    /// Where the installed .dwg hosts (the plain host and its electrical, mechanical and civil
    /// editions) and the drawing viewer are. As with <see cref="InventorApplicationLocations"/>, the
    /// hosts are not rebuilt here and no installation of them is recorded on this machine, so there
    /// are none to name (null); a product name narrows the search to that release. The environment
    /// setting AUTOCAD_EXE_PATH records an installation of the plain host (its automation stand-in)
    /// at that program path, which any available host then names.
    /// </summary>
    public static class AcadApplicationLocations
    {
        private const string AcadProductPrefix = "ACAD-";

        public static InstallInfo GetAnyAvailableAutoCADInstallInfo()
        {
            string exePath = System.Environment.GetEnvironmentVariable("AUTOCAD_EXE_PATH");
            return string.IsNullOrEmpty(exePath) ? null : new InstallInfo { ExePath = exePath };
        }

        public static InstallInfo GetVanillaAutoCADInstallInfo(string productName)
        {
            return null;
        }

        public static InstallInfo GetAutoCADElectricalInstallInfo(string productName)
        {
            return null;
        }

        public static InstallInfo GetAutoCADMechanicalInstallInfo(string productName)
        {
            return null;
        }

        public static InstallInfo GetAutoCADCivil3dInstallInfo(string productName)
        {
            return null;
        }

        public static string GetDwgViewerPath()
        {
            return null;
        }

        /// <summary> Whether the product id is the plain host's (its ids start with "ACAD-"). </summary>
        public static bool IsACAD(string productId)
        {
            return productId != null && productId.StartsWith(AcadProductPrefix, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
