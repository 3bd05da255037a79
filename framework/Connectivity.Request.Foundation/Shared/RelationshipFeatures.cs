using System;

namespace Connectivity.Request.Foundation.Shared
{
    /// <summary> The relationships a command's relationship grid may offer (parents, children, links, history, ...), and how it shows them. </summary>
    [Flags]
    public enum ERelationshipFeatures
    {
        IncludeParents = 0x1,
        IncludeChildren = 0x2,
        IncludeRecursiveChildren = 0x4,
        IncludeDependencies = 0x8,
        IncludeLinks = 0x10,
        IncludeHistory = 0x20,
        ADVANCEDLINKS = 0x40,
        CONTAINMENT = 0x80,
        ICP = 0x100,
        SupportsDifferences = 0x200,
        SupportsExpandoBars = 0x400,
        SupportsProperties = 0x800,
        FILESALL = IncludeParents | IncludeChildren | IncludeRecursiveChildren | IncludeDependencies | IncludeLinks,
        ALL = FILESALL | IncludeHistory | ADVANCEDLINKS | CONTAINMENT | ICP
    }

    /// <summary> The view options a command's relationship grid shows. </summary>
    [Flags]
    public enum EViewOptions
    {
        Revisions = 0x1,
        LifecycleTransition = 0x2,
        Categories = 0x4,
        Relationships = 0x8,
        LATEST_FOLDERS = 0x10,
        ALL = Revisions | LifecycleTransition | Categories | Relationships | LATEST_FOLDERS,

        // The relationship views an entity's dialogs offer: all related, all at their latest, assemblies only.
        AllView = 0x20,
        AllViewLatest = 0x40,
        AssembliesView = 0x80
    }

    /// <summary> Gathers the entities related to a selection for a command's relationship grid. </summary>
    public interface IRelationshipGatherer
    {
        /// <summary> Gather the latest versions of related entities rather than the referenced ones. </summary>
        bool GetLatest { get; set; }

        /// <summary> Prefer released versions of related entities. </summary>
        bool ReleasedBiased { get; set; }

        bool HasRelationshipInfo { get; }
    }
}
