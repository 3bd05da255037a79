using Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// How a file's dependencies are read: which relations, recursively or not, the latest or the
    /// recorded versions, which files (by attribute) and whether released versions are preferred.
    /// </summary>
    public class VaultDependencyOptions
    {
        public VaultDependencyOptions(FileVersion.DependencyRelationEnum dependencyRelation)
            : this(dependencyRelation, false, false, File.Attributes.None, false)
        {
        }

        public VaultDependencyOptions(FileVersion.DependencyRelationEnum dependencyRelation, bool recurse, bool getLatest,
            File.Attributes fileAttributes, bool releasedBiased)
        {
            DependencyRelation = dependencyRelation;
            Recurse = recurse;
            GetLatest = getLatest;
            FileAttributes = fileAttributes;
            ReleasedBiased = releasedBiased;
        }

        public FileVersion.DependencyRelationEnum DependencyRelation { get; private set; }
        public bool Recurse { get; private set; }
        public bool GetLatest { get; private set; }
        public File.Attributes FileAttributes { get; private set; }
        public bool ReleasedBiased { get; private set; }
    }
}
