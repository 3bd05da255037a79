using System;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary> Which relationships a gatherer follows from the selected entities. </summary>
    [Flags]
    public enum RelationshipOptions
    {
        None = 0,
        Parent = 0x1,
        Child = 0x2,
        Children = 0x4,
        ShowChildren = 0x8,
        References = 0x10,
        ConsumeParent = 0x20,
        AllowEmptyV = 0x40,
        ATTACH_ITEM = 0x80,
        IncludeAttachments = 0x100,
        IncludeLIDrawings = 0x200,
        IncludePresentationFiles = 0x400,
        IncludeSubstitutes = 0x800,
        IncludeXrefs = 0x1000,
        IncludeWeakXrefs = 0x2000,
        VisualizationAndLibraryContent = 0x4000,
        NoLinksAndShowRecurse = 0x8000
    }

    public static class RelationshipOptionsExtensions
    {
        /// <summary> Whether all the flags are set. </summary>
        public static bool Test(this RelationshipOptions options, RelationshipOptions flags)
        {
            return (options & flags) == flags;
        }
    }

    /// <summary> The settings a relationship gatherer runs with. </summary>
    public class RelationshipConfiguration
    {
        public RelationshipConfiguration(RelationshipOptions relationshipOptions)
        {
            RelationshipOptions = relationshipOptions;
        }

        public RelationshipOptions RelationshipOptions { get; set; }

        /// <summary> The entity classes whose links are gathered too. </summary>
        public System.Collections.Generic.List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass> EntityClassesToRetrieveLinksFor { get; }
            = new System.Collections.Generic.List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass>();
    }
}
