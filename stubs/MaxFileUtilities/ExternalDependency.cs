// Stand-in for the scene-file utility library MaxFileUtilities (DataModel.ExternalDependency): one
// asset a scene file depends on, as the library reports it.
namespace MaxFileUtilities.DataModel
{
    public class ExternalDependency
    {
        public int assetId;
        public string assetType;
        public string fileName;
        public string resolvedFileName;

        public override string ToString()
        {
            return $"{assetId}:{assetType}:{fileName}:{resolvedFileName}";
        }
    }
}
