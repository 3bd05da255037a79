namespace Connectivity.Services.Document
{
    /// <summary> A file version as one entity of a download's path map: equal for the same version. </summary>
    public class EntityInstance
    {
        public EntityInstance(FileVersion fileVersion)
        {
            FileVersion = fileVersion;
        }

        public FileVersion FileVersion { get; private set; }

        /// <summary> The entity itself (the file version). </summary>
        public object Entity
        {
            get { return FileVersion; }
        }

        public override bool Equals(object obj)
        {
            EntityInstance other = obj as EntityInstance;
            return other != null && other.FileVersion.Id == FileVersion.Id;
        }

        public override int GetHashCode()
        {
            return FileVersion.Id.GetHashCode();
        }
    }
}
