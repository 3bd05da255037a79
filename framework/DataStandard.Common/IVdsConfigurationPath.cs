using System.IO;

namespace Common
{
    /// <summary>Where the data-standard configuration lies: the vault folder (menus, images) and its menu-scripts folder.</summary>
    public interface IVdsConfigurationPath
    {
        string GetVaultDirectoryFile(string fileName);
        string GetMenuDirectoryFile(string fileName);
    }

    /// <summary>A configuration in one folder: files of the vault folder, scripts in its "addinVault\Menus" subfolder.</summary>
    public class VdsConfigurationPath : IVdsConfigurationPath
    {
        private readonly string m_vaultDirectory;

        public VdsConfigurationPath(string vaultDirectory)
        {
            m_vaultDirectory = vaultDirectory;
        }

        public string GetVaultDirectoryFile(string fileName)
        {
            return Path.Combine(m_vaultDirectory, fileName);
        }

        public string GetMenuDirectoryFile(string fileName)
        {
            return Path.Combine(Path.Combine(Path.Combine(m_vaultDirectory, "addinVault"), "Menus"), fileName);
        }
    }
}
