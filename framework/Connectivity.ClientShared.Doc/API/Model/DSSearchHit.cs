namespace Connectivity.ClientShared.Doc.API.Model
{
    /// <summary> A file of a duplicate group, and how many files use it. </summary>
    public class DSSearchHit
    {
        public DSSearchHit(Connectivity.Services.Document.File entity, long usedCount)
        {
            Entity = entity;
            UsedCount = usedCount;
        }

        public Connectivity.Services.Document.File Entity { get; private set; }

        public long UsedCount { get; private set; }
    }
}
