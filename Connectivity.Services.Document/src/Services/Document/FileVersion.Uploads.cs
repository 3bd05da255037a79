namespace Connectivity.Services.Document
{
    using System.Linq;
    using Autodesk.Connectivity.WebServices;

    public partial class FileVersion
    {
        /// <summary> The file version the server returned from a web-service call. </summary>
        public FileVersion(Autodesk.Connectivity.WebServices.File apiObject)
        {
            m_file = new File(apiObject);
        }

        public partial class Dependency
        {
            /// <summary> The links in the form a web-service add or check-in takes (manually added links are attachments); none for null. </summary>
            public static FileAssocParam[] ConvertToFileAssocParams(Dependency[] dependencies)
            {
                return (dependencies ?? new Dependency[0]).Select(link => new FileAssocParam
                {
                    CldFileId = link.Child.Id,
                    RefId = link.RefId,
                    Source = link.LinkType,
                    Typ = link.IsManulAdd ? AssociationType.Attachment : AssociationType.Dependency,
                    ExpectedVaultPath = link.ChildPath
                }).ToArray();
            }
        }
    }
}
