namespace Connectivity.Services.Document
{
    using System.Linq;
    using Autodesk.Connectivity.WebServices;
    using Connection = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection;

    /// <summary> Saving the reference ids of several file versions' links in one call. </summary>
    public sealed partial class Files
    {
        /// <summary>
        /// For each owner version (entry i of each array), saves the reference id, source and child
        /// path of each of its links.
        /// </summary>
        public void UpdateFileAssociationReferences(Connection connection, long[] refOwnerFileIds, string[] refOwnerExtensions, FileVersion.Dependency[][] dependencies)
        {
            FileAssocParam[][] associations = dependencies.Select(links => links.Select(link => new FileAssocParam
            {
                CldFileId = link.Child.Id,
                RefId = link.RefId,
                Source = link.LinkType,
                Typ = link.IsManulAdd ? AssociationType.Attachment : AssociationType.Dependency,
                ExpectedVaultPath = link.ChildPath
            }).ToArray()).ToArray();
            connection.WebServiceManager.DocumentService.UpdateFileAssociationReferences(refOwnerFileIds, refOwnerExtensions, associations);
        }
    }
}
